// Stand-in for AGSClient, the Amazon GameCircle client: there is no game service here, so Init
// always reports that the service is not ready.
using System;

public static class AGSClient {
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync) {
		if (ServiceNotReadyEvent != null) ServiceNotReadyEvent("GameCircle is not available");
	}
}
