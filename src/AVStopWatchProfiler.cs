/*
 * Times a code section. Construction starts the stopwatch, and Stop logs the elapsed milliseconds
 * under the given name.
 */
using UnityEngine;
using System.Diagnostics;

//simple wrapper to class for profiling performance code
public class AVStopWatchProfiler 
{
	private string m_Name;
	private Stopwatch m_StopWatch = new Stopwatch();
	
	public AVStopWatchProfiler(string name)
	{
		m_Name = name;
		m_StopWatch.Start();
	}
	
	public void Stop()
	{
		m_StopWatch.Stop();
		// Ticks are 100-nanosecond units, so 25000 ticks log as 2.5 ms.
		UnityEngine.Debug.Log("Profiler Stopping ["+m_Name+"]: " + m_StopWatch.Elapsed.Ticks/10000f + " ms");
	}
}
