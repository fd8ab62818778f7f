/*
 * Gives named control events fixed integer IDs; the values are not sequential, so each one is set
 * explicitly.
 */
namespace FSConnectorEntities
{
	public enum MaddogX_ControlEventIDs
	{
		CDU_LSK_LEFT = 124,
		CDU_LSK_RIGHT = 125,
		CDU_FUNCTION = 126,
		CDU_ALPHA = 127,
		CDU_DELETE = 128,
		CDU_CLEAR = 157,
		CDU_PLUSMINUS = 214,

		EFB_Toggle = 479,
		EFB_Home = 480,
		EFB_Gesture = 483,

		MD_KEY_PMS_KEY = 377
	}
}
