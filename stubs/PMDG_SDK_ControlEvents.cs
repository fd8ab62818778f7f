// Stand-in for the aircraft maker's SDK control event lists, which can't be had here. Enums with
// no members, since no code names one: a caller casts the SDK's event number.
namespace FSConnectorEntities
{
    public enum PMDG_NG3_ControlEvents
    {
    }

    public enum PMDG_B747_ControlEvents
    {
    }

    public enum PMDG_B777X_ControlEvents
    {
    }

    public enum PMDG_NGX_ControlEvents
    {
    }
}
