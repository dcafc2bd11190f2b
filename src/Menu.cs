using UnityEngine;

public class Menu : MonoBehaviour
{
	// The scene that the store goes back to.
	public static string lastscenename;
}
