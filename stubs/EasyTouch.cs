// Stand-in for EasyTouch, the touch plug-in, which can't be had here: the gesture that its broadcast
// messages (On_TouchStart, On_TouchDown, On_SimpleTap, On_TouchUp) hand on. The example sends them.
using UnityEngine;

public class Gesture
{
	/// <summary>
	/// The GameObject touched.
	/// </summary>
	public GameObject pickObject;
}
