/*
 * Receives the outcome of a task: its result, the exception it failed with, or a stop with its
 * attempt count.
 */
using System;

namespace Siemens.UCSolutions.Sdk.Osc.Common.Scheduling
{

    public interface TaskExecutionListener
    {
        void onExecutionSucceeded(object result);
        void onExecutionFailed(System.Exception e);
        void onExecutionStopped(int attempts);
    }
}
