/*
 * Declares an imported COM interface for an editable collection. Items are fetched by index as
 * IDispatch objects, created with Add, deleted with Remove, loaded with Populate and written back
 * with SaveChanges. Because it is ComImport without an InterfaceType attribute, it is treated as
 * dual, so the member order has to match the COM declaration.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Collections;
using System.Resources;

namespace COMAdmin
{
	[ComImport, Guid("6EB22872-8A19-11D0-81B6-00A0C9231C29")]
	public interface ICatalogCollection : IEnumerable
	{
		/// <summary>
		/// Dispatch ID -4 is the COM enumerator slot. The custom marshaler turns the returned
		/// IEnumVARIANT into a .NET IEnumerator, so foreach works on the collection.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();

		[DispId(1)]
		object this[[In] int lIndex]  
		{ 
			[return: MarshalAs(UnmanagedType.IDispatch)] 
			[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
			get;
		}
		
		[DispId(1610743810)]
		int Count
		{
            [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743810)]
			get;
		}

		[DispId(1610743811)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Remove([In] int lIndex);

		[return: MarshalAs(UnmanagedType.IDispatch)] 
		[DispId(1610743812), MethodImpl(MethodImplOptions.InternalCall)]
		object Add();

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Populate();

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int SaveChanges();
	}

}
