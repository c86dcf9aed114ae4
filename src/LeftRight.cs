/*
 * Places two square touch zones, sized as fractions of screen width, and sets input to -1, 1 or 0
 * each frame from the touches. GUI coordinates start at the top left and touch positions at the
 * bottom left, so the touch rectangles flip y to match the drawn squares.
 */
using UnityEngine;

public class LeftRight : MonoBehaviour {

		public float x;
		public float y;
		
		public float width;
		
		public Texture2D left;
		public Texture2D right;
		
		private float xC;
		private float yC;
		
		public float widthC;
		
		public float input;
		
		Rect rLeft;
		Rect rRight;
		
		void Start () {

			Destroy(this);
			
			widthC = Screen.width*width;
			
			xC = Screen.width *x; 
			// At 1280x720 with width 0.1, widthC is 128 and yC is 464. The squares are drawn from
			// y 464 to 592 from the top, and the touch rectangles cover 128 to 256 from the
			// bottom, which is the same band.
			yC = Screen.height - (widthC*2);
			
			rLeft = new Rect(xC,Screen.height-(yC+widthC),widthC,widthC);
			// The right zone starts two widths to the right, leaving a gap one width wide.
			rRight = new Rect(xC+(widthC*2),Screen.height-(yC+widthC),widthC,widthC);

		}
		
		void Update () {

			input=0;
			
			// While paused, input stays 0. When touches fall in both zones, the last touch in the
			// list decides.
			if (Time.timeScale!=0){
				foreach(Touch t in Input.touches){
					
					if (Contains(t.position,rLeft)){
						input=-1;
					}else if (Contains(t.position,rRight)){
						input=1;
					}
					
				}
			}
		}
		
		bool Contains(Vector2 v, Rect r){
			// The inequalities are strict, so a touch exactly on an edge does not count.
			return (v.x>r.x&&v.x<(r.x+r.width)&&v.y>r.y&&v.y<(r.y+r.height));
		}
		
	void OnGUI(){
		
		if (Time.timeScale!=0){
			
			// Hides the buttons after play ends. With no game manager in the scene, they always
			// draw.
			if (DGameManager.instance!=null){
				if (!DGameManager.instance.playing){
					return;
				}
				}

			GUI.DrawTexture(new Rect(xC,yC,widthC,widthC),left);
			GUI.DrawTexture(new Rect(xC+(widthC*2),yC,widthC,widthC),right);
			
		}
	}

}
