/*
 * Declares fields for an address-book demo: a column width, a row height of 150, a limit of 50
 * contacts to render, the contacts with their pictures, and a scroll view.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo
	{
		#region Fields

		private	 	float 							m_eachColumnWidth;
		private		float							m_eachRowHeight				= 150;
		private		int								m_maxContactsToRender		= 50;

		private		AddressBookContact[]			m_contactsInfo;
		private		Texture[]						m_contactPictures;
		private		GUIScrollView					m_contactsScrollView;

		#endregion
	}
}
