/*
 * Declares native entry points in liquidfundll that create a contact listener for a world handle
 * and update it.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public static class LPAPIContacts {
	#region CONTACT_LISTENER

	[DllImport ("liquidfundll")]
	public static extern System.IntPtr SetContactListener(System.IntPtr world);
	[DllImport ("liquidfundll")]
	public static extern System.IntPtr UpdateContactListener(System.IntPtr contactListener);

	#endregion

}
