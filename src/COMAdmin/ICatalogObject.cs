/*
 * Declares an imported COM interface for a single object. Its named properties are read and
 * written as VARIANTs through a string-keyed indexer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;


namespace COMAdmin
{
	/// <summary>
	/// Definiert eine strongly typed Variante des <see cref="ICatalogObject"/> interface.
	/// </summary>
	[ComImport, Guid("6eb22871-8a19-11d0-81b6-00a0c9231c29")] 
	public interface ICatalogObject
	{
		#region Properties

		/// <summary>
		/// IndexerName exposes the indexer as Value to languages that call it by name. The getter
		/// and the setter share dispatch ID 1.
		/// </summary>
		[IndexerName("Value")]
		[DispId(1)]
		object this[[In, MarshalAs(UnmanagedType.BStr)] string bstrPropName]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;

			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}
		#endregion
	}
}
