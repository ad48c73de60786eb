/*
 * Holds a static Hashtable shared process-wide through SharedData.Values.
 */
using System.Collections;

internal class SharedData
{
	internal static Hashtable Values;
}
