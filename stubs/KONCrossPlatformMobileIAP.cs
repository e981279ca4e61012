// Stand-in for the KONCrossPlatformMobileIAP in-app purchase library: the scripts only import its
// namespace.
namespace KONCrossPlatformMobileIAP {
	// A namespace needs a type to be seen from another assembly.
	internal static class IAPMarker { }
}
