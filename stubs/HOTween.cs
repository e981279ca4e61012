// Stand-in for HOTween (Holoville.HOTween): the scripts only import its namespace.
namespace Holoville.HOTween {
	// A namespace needs a type to be seen from another assembly.
	internal static class HOTween { }
}
