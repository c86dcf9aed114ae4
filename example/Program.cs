/*
 * Begin hands Build to Engine.build, so every Engine.Load, including each Application.LoadLevel a
 * script queues, calls back here to fill the scene with objects. Command then drives the engine
 * only through its host side: Engine.Frame to step time, Engine.Click for the next frame's click
 * point, Engine.held for the keys Input.GetAxis reads, and Engine.drawn and Engine.objects for
 * what show prints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's remaining part: builds the scenes by name, loads the main menu, then plays the game
/// from typed commands, one a line.
/// </summary>
public class Program {

	static void Main () {
		Begin();
		string line;
		// The loop ends when input runs out, or once Application.Quit sets Engine.quit, which is
		// checked before each read.
		while (!Engine.quit && (line = Console.ReadLine()) != null){
			Console.WriteLine(Command(line));
		}
	}

	public static void Begin () {
		// Index 0 is the menu and index n is "Level n", so Application.LoadLevel(3) builds Level
		// 3.
		Engine.scenes = new List<string> { "MainMenu" };
		for (int n = 1; n <= 10; n++){
			Engine.scenes.Add("Level "+n);
		}
		Engine.build = Build;
		Engine.Load(0);
		// This one frame runs Start and OnGUI, so the menu's buttons are already in Engine.drawn
		// before the first typed click.
		Engine.Frame();
	}

	static void Build (string scene) {
		if (scene == "MainMenu"){
			new GameObject("Menu").AddComponent<MenuMain>();
			return;
		}
		// This drops the six characters of "Level ", so "Level 3" gives 3.
		int level = int.Parse(scene.Substring(6));
		GameObject manager = new GameObject("GameManager");
		DGameManager gameManager = manager.AddComponent<DGameManager>();
		gameManager.pointer = new GameObject("Pointer");
		gameManager.pointerOffset = new Vector3(0,2,0);
		manager.AddComponent<MenuControls>();

		GameObject drone = Box("Drone","car",new Vector3(0,5,0),new Vector3(1,1,1),false);
		drone.AddComponent<Rigidbody>().useGravity = false;
		drone.AddComponent<FlyingDroneScript>();
		drone.AddComponent<DroneInput>().maxHeight = 20;
		drone.AddComponent<DroneCrash>();
		drone.AddComponent<DroneTrigger>();

		for (int i = 1; i <= level; i++){
			Box("Hoop "+i,"Hoop",new Vector3(0,5,15*i),new Vector3(4,4,1),true);
		}
		// Hoops stand every 15 units along z, and the spot is one step past the last hoop: on
		// level 2, the hoops are at 15 and 30 and the spot is at 45.
		Box("ParkingSpot","parkingSpot",new Vector3(0,0.5f,15*(level+1)),new Vector3(4,1,4),true);
		Box("Wall","wall",new Vector3(10,10,0),new Vector3(1,20,400),false);
	}

	static GameObject Box (string name, string tag, Vector3 position, Vector3 size, bool trigger) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// Runs one typed command and returns what it did.
	/// </summary>
	public static string Command (string line) {
		string word = line.Trim().Split(' ')[0];
		string rest = line.Trim().Substring(word.Length).Trim();
		switch (word){
		case "frames":
			int count = int.Parse(rest);
			for (int i = 0; i < count; i++){
				Engine.Frame();
			}
			return "ran "+count+" frames";
		case "click":
			string[] xy = rest.Split(' ');
			float x, y;
			if (xy.Length != 2 || !float.TryParse(xy[0],out x) || !float.TryParse(xy[1],out y)){
				// The rest is not two numbers, so it is taken as a button's text; the last enabled
				// match drawn wins, and its centre is clicked, so a rect of (10, 20, 100, 40)
				// gives (60, 40).
				Drawn button = Engine.drawn.LastOrDefault(d => d.kind == "Button" && d.enabled && Text(d) == rest);
				if (button == null){
					return "no button "+rest;
				}
				x = button.rect.x+button.rect.width/2;
				y = button.rect.y+button.rect.height/2;
			}
			// One frame takes the click, the next draws what it led to.
			Engine.Click(x,y);
			Engine.Frame();
			Engine.Frame();
			return "clicked "+rest;
		case "press":
			Engine.held.Add(rest);
			return "holding "+rest;
		case "release":
			Engine.held.Remove(rest);
			return "released "+rest;
		case "show":
			IEnumerable<string> items = Engine.drawn.Select(d => d.kind+" "+Text(d)+(d.kind == "Label" ? "" : " at "+d.rect)+(d.enabled ? "" : " disabled"));
			IEnumerable<string> objects = Engine.objects.Select(o => o.name+" ["+o.tag+"] "+(o.activeSelf ? "active" : "inactive")+" at "+o.transform.position);
			// Distinct folds lines that are exactly the same, such as an item drawn twice.
			return string.Join("\n",items.Distinct().Concat(objects));
		}
		return "unknown command "+line;
	}

	// A button's text on one line, as show prints it and click takes it.
	static string Text (Drawn d) {
		return d.text.Replace("\n","\\n");
	}
}
