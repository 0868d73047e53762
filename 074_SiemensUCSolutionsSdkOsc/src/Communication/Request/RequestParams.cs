namespace Siemens.UCSolutions.Sdk.Osc.Communication.Request
{
    /// <summary>
    /// The Request Parameters class defines a set of parameters with which a request can be sent.
    /// </summary>
    public class RequestParams
    {
        /// <summary>
        /// Null means no context; getContext hands back exactly what was stored.
        /// </summary>
        private object context = null;
        /// <summary>
        /// 0 means no timeout was set for this request. RequestHandleImpl.setTimeout ignores 0, so
        /// the handle keeps its current timeout.
        /// </summary>
        private int timeout = 0;


        /// <summary> Constructor for RequestParams class. </summary>
        public RequestParams()
        {
        }

        /// <summary>  Constructs a RequestParams with the given context. The client can use this to store data within the RequestParams object that can be accessed later in a callback.  </summary>
        /// <param name="context"> the context object to store</param>
        public RequestParams(object context)
        {
            this.context = context;
        }

        /// <summary> Constructs a RequestParams with the given timeout.  The receiver is expected to have replied before the timeout gets expired otherwise the request is considered as timed out.  </summary>
        /// <param name="timeout"> the reply timeout value in milliseconds </param>
        public RequestParams(int timeout)
        {
            // A value of 0 leaves the handle's default reply timeout in effect.
            this.timeout = timeout;
        }

        /// <summary> Constructs a RequestParams with the given context and timeout.  The given context can be used to store data within the RequestParams object which can be accessed later in a callback.  The receiver is expected to have replied before the timeout gets expired otherwise the request is considered as timed out.  </summary>
        /// <param name="context"> the context object to store </param>
        /// <param name="timeout"> the reply timeout value in milliseconds </param>
        public RequestParams(object context, int timeout)
        {
            this.context = context;
            this.timeout = timeout;
        }

        /// <summary>  Sets the context. The client can use this to store data within the RequestParams object that can be accessed later in a callback.  </summary>
        /// <param name="context"> the context object to store </param>
        public virtual void setContext(object context)
        {
            this.context = context;
        }

        /// <summary>  Retrieves the context object. The context is used by the client to store data within the RequestParams object that can be accessed later in a callback (e.g. to correlate a response reply with a sent request).</summary>
        /// <returns> the context object or null if no context was set </returns>
        public virtual object getContext()
        {
            return context;
        }

        /// <summary>  Sets the reply timeout for this request.  The receiver is expected to have replied before the timeout gets expired otherwise the request is considered as timed out.  An exceptional reply will be delivered in either case.</summary>
        /// <param name="timeout">  the reply timeout value in milliseconds. </param>
        public virtual void setTimeout(int timeout)
        {
            // The value is copied to the handle only when the request is sent, so changing it
            // afterwards has no effect on that request.
            this.timeout = timeout;
        }

        /// <summary>  Retrieves the configured reply timeout for this request. The receiver is expected to have replied before the timeout gets expired otherwise the request is considered as timed out.  An exceptional reply will be delivered in either case.</summary>
        /// <returns>  the reply timeout value in milliseconds </returns>
        public virtual int getTimeout()
        {
            return timeout;
        }

    }
}
