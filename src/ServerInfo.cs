/*
 * Static host, port and server id shared by the program; serverId starts at -1.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;
class ServerInfo
{
	public static string mHost = string.Empty;
	public static int mPort;
	public static int serverId = -1;

}
