namespace CommonClasses
{
	/// <summary>
	/// Office versions by their version number; Office15 and Office2013 name the same version.
	/// </summary>
	public enum OfficeVersions
	{
		Office15 = 15,
		Office2013 = Office15
	}
}
