namespace Siemens.OptiClient.WorkgroupUtils
{
    /// <summary>(2.00.02-3) Defines the very different trace categories of the OptiClient Workgroup DLL </summary>
    public enum TraceCategory
    {
        /// <summary>Conference traces are categorized under this category</summary>
        WRKGP, 
        /// <summary>Device list trace which not used currently</summary>
        DEVLIST, 
        /// <summary>Call trace which not used currently</summary>
        CALL, 
        /// <summary>User Data list trace which not used currently</summary>
        USRDATA, 
        /// <summary>(2.00.02) New category introduced for Server Client - Directory Services integration</summary>
        LOOKUP, 
        /// <summary>Redirected Call logs traces are categorized under this category,Call & Missed call logs traced uder this category</summary>
        CALLHIST,
        // Integration Assistant related tracing (categorization)
        /// <summary>OpenScape specific Contacts </summary>
        OSPRV,                  
        
        ///  <summary>OpenScape Business calling specific traces </summary>
        OSCSR,       
        
        ///  <summary>OSbiz UcInt tracing</summary>
        OSCIF,
        
        /// <summary> Preferences traces </summary>
        OSPRE,

        /// <summary>Conference dialog actions</summary>
        Main,

        /// <summary>Information traces</summary>
        Info
    } // end of enum TraceCategory

} // end of namespace Siemens.OptiClient.WorkgroupUtils
