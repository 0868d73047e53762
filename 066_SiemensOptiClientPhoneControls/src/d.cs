/*
 * Declares the event-handler delegates and enumerations used by the phone controls. Each delegate
 * receives only its event-arguments object, with no sender parameter, so a handler that needs the
 * source must get it from the arguments.
 */
namespace Siemens.OptiClient.PhoneControls
{
    public delegate void ActionButtonEventHandler(ActionButtonEventArgs e);

    public enum ActionButtonType
    {
        search = 0,
        dock = 1,
        layout,
        layoutDetailed,
        layoutCompact,
        layoutPictures,
        addContact,
        addGroup,
        close,
        addTeam,
        managementFavorites,
        setDockLines,
        /// <summary>
        /// Numbering continues implicitly after dock = 1, so layout is 2 and each dockLines member
        /// equals its line count plus 10 (dockLines2 = 12, dockLines10 = 20).
        /// </summary>
        dockLines2,
        dockLines3,
        dockLines4,
        dockLines5,
        dockLines6,
        dockLines7,
        dockLines8,
        dockLines9,
        dockLines10,
    }

    public delegate void GroupTeamEventHandler(GroupTeamEventArgs e);

    public delegate void ManagagementFavoritesEventHandler(ManagementFavoritesEventArgs e);

    public enum ManagementFavoritesAction
    {
        show, 
        hide, 
        selected,
        /// <summary>
        /// showed and hided are aliases carrying the same values as show and hide, so a switch
        /// cannot list both names as separate cases.
        /// </summary>
        showed = show,
        hided = hide
    }

    public enum MenuType
    {
        Hamburger = 0,
        MakeCall = 1
    }

    public enum PresenceState
    {
        Available = 0,
        Unavailable = 1,
        Busy = 2,
        Dnd = 3,
        BeRightBack = 4,
        InMeeting = 5,
        Offline = 6,
        Away = 7,
        InACall = 8,
        /// <summary>
        /// none is 9 rather than 0, so default(PresenceState) is Available.
        /// </summary>
        none = 9
    }

    public delegate void ResizeEventHandler(ResizeEventArgs e);

    public enum ResizeType
    {
        Collapse,
        Expand
    }

    public enum SearchAction
    {
        /// <summary>
        /// Values follow declaration order from 0, so inserting a member renumbers every later one.
        /// </summary>
        contact,
        dial,
        lyncCall,
        video,
        mail,
        chat,
        appSharing,
        tmw,
        group,
        phoneConference,
        phoneConferenceCreate,
        chatGroup,
        mailGroup,
        appSharingGroup,
        delete,
        addToConference,
        transfer,
        edit,
        editGroup,
        editTeam,
        title
    }

    public delegate void SearchEventHandler(SearchEventArgs e);

    public enum SelectionType
    {
        /// <summary>
        /// None is 0, which makes it the default value.
        /// </summary>
        None,
        All,
        Group,
        Team,
        HandyContacts,
        TeamMembers
    }
}
