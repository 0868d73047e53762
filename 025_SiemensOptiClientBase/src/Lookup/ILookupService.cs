/*
 * The contract for resolving an international number to a Contact. It can do this synchronously,
 * with or without a timeout, or through the Begin/End asynchronous pattern, which also takes a
 * callback for each contact found.
 */
using Siemens.OptiClient.Base.Contacts;
using System;
using System.Linq;

namespace Siemens.OptiClient.Base.Lookup
{
    using System;

    public interface ILookupService
    {
        IAsyncResult BeginLookup(
            string internationalNumber,
            AsyncCallback asyncCallback,
            object asyncState,
            ContactFoundDelegate contactFoundDelegate
        );
        Contact EndLookup(IAsyncResult asyncResult);
        Contact LookUp(string internationalNumber);
        Contact LookUp(string internationalNumber, TimeSpan timeout);
    }
}
