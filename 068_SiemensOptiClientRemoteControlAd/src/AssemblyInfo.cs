using System.Runtime.CompilerServices;

// The VDI softphone registers its processors with the factory and looks them up there.
[assembly: InternalsVisibleTo("Elmerio.Softphone")]
