using System;

namespace Siemens.OptiClient.Serialization {

  /// <summary>
  /// Where and for how long a [Serialize] member is kept. The values are flags, so a member may
  /// name several stores; names that mean the same store are aliases of one value.
  /// </summary>
  [Flags]
  public enum StorageRelevancy {
    /// <summary>Not stored.</summary>
    None = 0,
    /// <summary>Stored where the owning member is stored.</summary>
    Parent = 0x1,

    /// <summary>Kept for the running session only.</summary>
    Session = 0x2,
    Dynamic = Session,
    Ephemeral = Session,

    /// <summary>Always stored, whatever else applies.</summary>
    Must = 0x4,
    MustPersist = Must,
    Essential = Must,
    Required = Must,
    Persistent = Must,

    /// <summary>Stored for this machine, for all its users.</summary>
    Machine = 0x8,
    MachineGlobal = Machine,
    Local = Machine,
    LocalFile = Machine,

    /// <summary>Stored for the user.</summary>
    User = 0x10,
    UserSpecific = User,
    UserSettings = User,
    Settings = User,
    Preference = User,

    /// <summary>Stored for the user on this machine.</summary>
    UserMachine = User | Machine,

    /// <summary>Stored in the user's client profile.</summary>
    Profile = 0x20,
    UserProfile = Profile,
    ProfileSettings = Profile,
    ClientProfile = Profile,
    Client = Profile,

    /// <summary>Stored with the user's roaming data.</summary>
    RoamingData = 0x40,

    /// <summary>Stored for the application as installed.</summary>
    Application = 0x80,
    App = Application,
    ApplicationSpecific = Application,
    General = Application,

    /// <summary>Stored with the business (company-wide) settings.</summary>
    Business = 0x100,

    /// <summary>Stored outside the settings, in a separate (protected) store.</summary>
    ExternalMemory = 0x200,
    IndirectConfig = ExternalMemory,

    /// <summary>Stored in the global parameter directory for all users.</summary>
    GlobalParamDirAllUsers = 0x400,

    /// <summary>Stored in the INI file of the global parameter directory.</summary>
    GlobalParamDirIniFile = 0x800,

    /// <summary>Factory defaults that may be replaced for the session.</summary>
    EphemeralFactoryDefault = 0x1000,

    /// <summary>Defaults handed out for the session by the provisioning server.</summary>
    EphemeralRallyDefault = 0x2000,

    /// <summary>Factory defaults of the general settings.</summary>
    GeneralFactoryDefault = 0x4000,

    /// <summary>Stored with the audio settings.</summary>
    Audio = 0x8000,

    /// <summary>Stored with the contact data.</summary>
    Contact = 0x10000,

    /// <summary>Stored with the project (deployment) settings.</summary>
    Project = 0x20000,

    /// <summary>Stored in every store.</summary>
    All = 0x3FFFF
  }

}
