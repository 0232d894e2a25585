/*
 * Contract for an analytics backend: readiness check, initialization and event reporting.
 */
using UnityEngine;

namespace AnalyticsPack
{
	public interface IAnalytics
	{
		bool IsInited();

		void Init();

		void InvokeEvent(string name, string key, string val);

		void InvokeEvents(Ev e);
	}
}
