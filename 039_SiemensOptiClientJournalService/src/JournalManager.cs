using Siemens.Collections.Generic;

namespace Siemens.OptiClient.JournalService
{
    /// <summary>
    /// holds the journal entries of a journal service
    /// </summary>
    public class JournalManager : ListManager<JournalItem>
    {
    }
}
