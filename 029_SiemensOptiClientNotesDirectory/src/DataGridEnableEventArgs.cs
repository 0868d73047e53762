/*
 * Event data naming one grid cell by row and column together with a boolean enable value; the
 * constructor takes row before column, and every value can be changed afterwards through its
 * setter.
 */
using System;

namespace Siemens.OptiClient.NotesDirectory
{
    internal class DataGridEnableEventArgs : EventArgs
    {
        int _column;
        int _row;
        bool _enablevalue;

        public DataGridEnableEventArgs(int row, int col, bool val)
        {
            _row = row;
            _column = col;
            _enablevalue = val;
        }

        public int Column
        {
            set { _column = value; }
            get { return _column; }
        }

        public int Row
        {
            set { _row = value; }
            get { return _row; }
        }

        public bool EnableValue
        {
            set { _enablevalue = value; }
            get { return _enablevalue; }
        }
    }
}
