using System;
using System.Collections.Generic;

namespace Siemens.Communication
{
    /// <summary>
    /// The lines of a provider, found by id.
    /// </summary>
    public class LineManager
    {
        private List<Line> _lines = new List<Line>();

        public event EventHandler<LineEventArgs> LineAdded;
        public event EventHandler<LineEventArgs> LineRemoved;

        /// <summary>
        /// The line with the id, null if there is none.
        /// </summary>
        public Line this[string id]
        {
            get
            {
                lock (_lines)
                    return _lines.Find(delegate(Line line) { return line.Id == id; });
            }
        }

        public Line[] Lines
        {
            get
            {
                lock (_lines)
                    return _lines.ToArray();
            }
        }

        public virtual void Add(Line line)
        {
            if (line == null)
                return;

            lock (_lines)
            {
                if (_lines.Contains(line))
                    return;
                _lines.Add(line);
            }
            line._lineManager = this;
            if (LineAdded != null)
                LineAdded(this, new LineEventArgs(line));
        }

        public virtual void Remove(Line line)
        {
            lock (_lines)
            {
                if (line == null || !_lines.Remove(line))
                    return;
            }
            line._lineManager = null;
            if (LineRemoved != null)
                LineRemoved(this, new LineEventArgs(line));
        }

        internal void InvokeLine(Line line)
        {
            OnLineInvoked(line);
        }

        /// <summary>
        /// A line of this manager was invoked; a provider that seizes lines overrides this.
        /// </summary>
        protected virtual void OnLineInvoked(Line line)
        {
        }
    }
}
