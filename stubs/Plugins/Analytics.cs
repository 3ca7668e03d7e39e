// Stand-in for the analytics plug-in: events are printed to standard output.
using System;

namespace PluginInterface
{
	public static class GoogleAnalyticsInstance
	{
		public static void LogEvent(string category, string action, string label, long value)
		{
			Console.WriteLine("Analytics: " + category + " / " + action + " / " + label + " / " + value);
		}
	}
}
