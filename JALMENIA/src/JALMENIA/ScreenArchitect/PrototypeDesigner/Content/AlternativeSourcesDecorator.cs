/*
 * Wraps another property grid service so that each selection is first mapped through the
 * alternative properties service, while all other calls pass straight through. GetSelection
 * therefore returns the mapped objects, not the ones given to SetSelection.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
	/// <summary>
	/// Custom implementation of IPropertyGridService, which provides
	/// a separate model for the actual data being edited.
	/// </summary>
	public class AlternativeSourcesDecorator : IPropertyGridService
	{
		/// <summary>
		/// Both dependencies are required: null for either throws ArgumentNullException before
		/// anything is stored.
		/// </summary>
		public AlternativeSourcesDecorator(IPropertyGridService innerService, IAlternativePropertiesSourceService alternativePropertiesService)
		{
			if (innerService == null)
				throw new ArgumentNullException("innerService");
			if (alternativePropertiesService == null)
				throw new ArgumentNullException("alternativePropertiesService");

			_innerService = innerService;
			_alternativePropertiesService = alternativePropertiesService;
		}


		#region IPropertyGridService Members

		public object[] GetSelection()
		{
			return _innerService.GetSelection();
		}
		
		public void SetSelection(params object[] objects)
		{
			// Null or empty arrays reach the inner service unchanged.
			_innerService.SetSelection(_alternativePropertiesService.MapToAlternativePropertyProviders(objects));
		}

		public void ClearSelection()
		{
			_innerService.ClearSelection();
		}

		public void RefreshSelection()
		{
			_innerService.RefreshSelection();
		}
		#endregion

		private readonly IAlternativePropertiesSourceService _alternativePropertiesService;
		private readonly IPropertyGridService _innerService;
	}
}
