/*
 * Scrolls this renderer's main texture sideways, with the offset growing with game time.
 */
using UnityEngine;

public class ExampleClass : MonoBehaviour {
	
	public Renderer rend;
	public float scrollSpeed = 0.5f;
	
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

	void Update() {
		// At a speed of 0.5 the offset reaches 1, one full texture width, after 2 seconds.
		float offset = Time.time * scrollSpeed;
		rend.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
	}
}
