/*
 * Event data carrying an optional integer Id, set in the constructor and still writable afterward.
 */
using System;

namespace SupervisorDashboards.EventHandlers
{
    public class NavigationEventArgs : EventArgs
    {
        private int? _id = null;
        public int? Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public NavigationEventArgs(int? id)
        {
            _id = id;
        }
    }
}
