// Stand-in for the Benchy library: the scripts only import its namespace.
namespace Benchy {
	// A namespace needs a type to be seen from another assembly.
	internal static class BenchyMarker { }
}
