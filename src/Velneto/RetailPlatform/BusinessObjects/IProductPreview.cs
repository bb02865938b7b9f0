using System;
using System.Runtime.InteropServices;
namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("90C08DDF-A287-4803-87E5-F1463D89BA42"),]
	public interface IProductPreview
	{
		object GetPreviewChain();
	}
}
