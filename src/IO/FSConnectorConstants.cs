/*
 * Exposes two fixed command-server name strings as static read-only properties.
 */
namespace FSConnectorEntities.IO
{
    public class FSConnectorConstants
    {
        public static string aviaServerFSProxyCommandServerName { get { return "aviaServer_FSConnector_CommandServer"; } }
        public static string aviaServerCommandServerName { get { return "aviaServer_CommandServer"; } }
    }
}
