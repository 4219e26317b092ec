using UnityEngine;

public class HoverCarMovement : MonoBehaviour 
{
    public Animator anim;
    public float forwardSpeed = 10f;
    public float rotateSpeed = 5f;
    public float flyHeight = 5f;
    public float flyOverHeight = 5f;


    private Vector3 posVector;
    private float targetHeight;
	
	// Update is called once per frame
	void Update () 
    {
        CarMove(Time.deltaTime, Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), Input.GetAxis("Throttle"));
	}

    void CarMove(float deltaTime, float ctrlX, float ctrlY, float trttl)
    {
        //UP_DOWN
		
        targetHeight = flyHeight + ctrlY * flyOverHeight;

        // The ray has no length limit, so the 10 scale on the direction does not cap its reach.
        Ray ray = new Ray(transform.position, Vector3.down * 10f);
        RaycastHit hitinfo;
        // With no hit, hitinfo.distance stays 0 and the car climbs toward targetHeight.
        Physics.Raycast(ray, out hitinfo);

                // Height error times 3 per second eases toward target, e.g. 2 units low rises 6
                // units per second. Forward uses the local negative z axis.
                transform.Translate(0f, (targetHeight - hitinfo.distance) * deltaTime * 3f, -trttl * forwardSpeed * deltaTime);

                transform.Rotate(0f, ctrlX* rotateSpeed * deltaTime, 0f);

                anim.SetFloat("LeftRight", ctrlX);
    }
}
