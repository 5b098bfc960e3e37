/*
 * Event arguments that carry one trace id string, set in the constructor and read-only afterwards.
 */
using System;
using ScopeGUI;

namespace ScopePanel.Widgets.Channels
{
	public class TraceSelectChangedEvent : EventArgs
	{
		private readonly string traceId;

		public TraceSelectChangedEvent(string traceId)
		{
			this.traceId = traceId;
		}

		public string TraceId
		{
			get { return traceId; }
		}
	}
}
