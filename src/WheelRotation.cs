/*
 * Spins this object about its local x axis every frame by a fixed step set from the first frame's
 * delta time.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour
{
   public float speed ;

	void Start () {
		speed = Time.deltaTime*10;
    }
	
	void Update () {
		wheelrotate();
    }
    public void wheelrotate()
    {
        if (Time.timeScale != 0.000001f)
        {
            transform.Rotate(speed * 700, 0, 0);
        }
    }
 

}
