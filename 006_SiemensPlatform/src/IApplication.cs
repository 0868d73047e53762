/*
 * Contract for an application lifecycle: four transition methods, a read-only State, and
 * StateChanged notification.
 */
using System;

namespace Siemens.Platform
{
    public interface IApplication
    {
        void Initialize();

        void StartUp();

        void ShutDown();

        void Run();

        event EventHandler StateChanged;

        ApplicationStates State
        {
            get;
        }

    }
}
