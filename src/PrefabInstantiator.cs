// Instantiates a Prefab when the Awake() function is called
// Instantiates a Prefab automatically when a script active in the scene Awakes (is loaded or made active).
// Attach this script as a component of a GameObject. Set the Prefab you want to be spanwed in the script's
// properties via the Inspector.
// Note: The order in which Scripts Awaken is arbitrary. You should not assume that any other GameObjects or components
// exist when this script is active.
using UnityEngine;
using NUnit.Framework;
 
public class PrefabInstantiator : MonoBehaviour
{
	/// <summary>
	/// Assign this in the Inspector; Awake clones it unconditionally.
	/// </summary>
	public GameObject prefab;
   
	// spawn the instantiated prefab, named after this script's gameObject
	void Awake ()
	{
		GameObject go = Instantiate(prefab) as GameObject;
		// The clone takes this object's name, so anything finding it by name keeps working after
		// the placeholder is destroyed.
		go.name = this.name;

        // remove this now we don't need it
        Destroy(this.gameObject);
	}
}
