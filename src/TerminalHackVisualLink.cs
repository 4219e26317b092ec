/*
 * Animates one indicator between rows: a top edge and a bottom edge glide toward target heights,
 * and a link piece stays centred between them, stretched to their distance. TerminalHackPuzzle
 * switches these targets when adjacent rows match or stop matching.
 */
using UnityEngine;

public class TerminalHackVisualLink : MonoBehaviour
{
	[SerializeField]
	private RectTransform topEdge;
	[SerializeField]
	private RectTransform bottomEdge;
	[SerializeField]
	private RectTransform link;
	public float connectedPos;
	public float defaultPos;
	public float speed;

	private float topYAnchoredPos;
	private float bottomYAnchoredPos;
	[HideInInspector]
	public bool IsConnectedBot;

	private void Awake ()
	{
		DisconnectTop ();
		DisconnectBot ();
	}

	void Update ()
	{
		// Each frame the edge moves speed times deltaTime of the remaining gap, for example 20% at
		// speed 10 and 0.02 s, so it eases toward the target.
		topEdge.anchoredPosition = Vector2.Lerp (
			topEdge.anchoredPosition, 
			new Vector2 (topEdge.anchoredPosition.x, topYAnchoredPos), 
			speed * Time.deltaTime
		);
		bottomEdge.anchoredPosition = Vector2.Lerp (
			bottomEdge.anchoredPosition, 
			new Vector2 (bottomEdge.anchoredPosition.x, bottomYAnchoredPos), 
			speed * Time.deltaTime
		);

		link.anchoredPosition = Vector2.Lerp (topEdge.anchoredPosition, bottomEdge.anchoredPosition, 0.5f);
		link.sizeDelta = new Vector2 (link.sizeDelta.x, Vector2.Distance (topEdge.anchoredPosition, bottomEdge.anchoredPosition));
	}

	private void SetTop (float anchoredYPosition)
	{
		topYAnchoredPos = anchoredYPosition;
	}

	private void SetBottom (float anchoredYPosition)
	{
		bottomYAnchoredPos = anchoredYPosition;
	}

	public void ConnectTop ()
	{
		topYAnchoredPos = connectedPos;
	}

	public void DisconnectTop ()
	{
		topYAnchoredPos = defaultPos;
	}

	public void ConnectBot ()
	{
		// Bottom targets are negated, mirroring the top edge below the centre. IsConnectedBot lets
		// the puzzle play its connect sound only for new links.
		bottomYAnchoredPos = -connectedPos;
		IsConnectedBot = true;
	}

	public void DisconnectBot ()
	{
		bottomYAnchoredPos = -defaultPos;
		IsConnectedBot = false;
	}
}
