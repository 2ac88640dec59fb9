using System;

namespace JALMENIA.Commons.Licensing
{
	/// <summary>
	/// Raw byte storage; callers should check CanRead before calling Read.
	/// </summary>
	public interface IEncryptedStore
	{
		bool CanRead();
		byte[] Read();
		void Write(byte[] bytes);
	}

	/// <summary>
	/// Holds the stored key and reports whether this is the first use.
	/// </summary>
	public interface ILicenseManager
	{
		/// <summary>
		/// Gets a value indicating whether a license key is present.
		/// </summary>
		/// <value><c>true</c> if key present; otherwise, <c>false</c>.</value>
		bool HasLicenseKey { get; }

		bool IsFirstUse { get; }

		string LicenseKey {get; set;}
	}

	/// <summary>
	/// Entry point for license checks; CheckExecutionConditions returning true means the add-in
	/// must stop running.
	/// </summary>
	public interface ILicensingController
	{
		/// <summary>
		/// Determines whether this instance is licensed.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is licensed; otherwise, <c>false</c>.
		/// </returns>
		bool IsLicensed {get;}

		/// <summary>
		/// Settable flag that callers use to record that the controller has already run.
		/// </summary>
		bool Invoked { get; set; }
		
		// <summary>
		// Retrieves from external source the license key if it exists.
		// </summary>
		bool RetrieveLicenseKey();

		 /// <summary>
		 /// Checks the execution conditions. Launch error window if conditions are met.
		 /// </summary>
		 /// <returns>false if no exit condition is met. true if execution must exit.</returns>
		bool CheckExecutionConditions();

		/// <summary>
		/// Null when no maintenance end date is known.
		/// </summary>
		DateTime? MaintenanceEndDate { get; }

		/// <summary>
		/// Raised when the licensed state changes, so the UI can refresh.
		/// </summary>
		event EventHandler IsLicenseChanged;

		/// <summary>
		/// Gets the license key.
		/// </summary>
		/// <value>The license key.</value>
		string LicenseKey { get; }
	}
}
