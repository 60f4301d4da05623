/*
 * Lists five states, implicitly numbered zero to four in order.
 */
using ProtoBuf;

namespace SelvaniaStrategy
{
    #region Enums

    public enum SubEncounterState
    {
        /// <summary>
        /// Being zero, an unassigned field of this type reads as Started.
        /// </summary>
        Started,
        Ongoing,
        Success,
        Failed,
        Done
    }
    #endregion
}
