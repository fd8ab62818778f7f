/*
 * Reserves an aircraft-specific control event ID type whose only value is None.
 */
namespace FSConnectorEntities
{
    public enum ASCRJ_ControlEventIDs
    {
        None = 0
    }
}
