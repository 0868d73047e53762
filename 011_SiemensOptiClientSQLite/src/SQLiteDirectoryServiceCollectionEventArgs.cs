/*
 * Event data carrying the SQLiteDirectoryServiceParameters that
 * SQLiteDirectoryService.OnServiceChanged passes to ServiceChanged handlers; the reference is
 * fixed at construction and read-only.
 */
namespace Siemens.OptiClient.SQLite {
    using System;

    public class SQLiteDirectoryServiceCollectionEventArgs : EventArgs
    {
        private readonly SQLiteDirectoryServiceParameters _service;

        internal SQLiteDirectoryServiceCollectionEventArgs(SQLiteDirectoryServiceParameters param)
        {
            _service = param;
        } //ctor

        public SQLiteDirectoryServiceParameters ServiceParams
        {
            get { return _service; }
        } //prop

    } //class
} //ns
