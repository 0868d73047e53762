/*
 * Two answer-mode values, numbered 0 and 1: the active call is held or cleared.
 */
namespace Siemens.OptiClient.SIPFunctional.Params
{
    public enum AnswerModeSettings
    {
        ActiveCallHeld = 0,
        ActiveCallCleared = 1
    }

}
