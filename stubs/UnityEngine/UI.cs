// Stand-in for the UnityEngine.UI package (uGUI); the game names the namespace but uses none of its widgets.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour { }
}
