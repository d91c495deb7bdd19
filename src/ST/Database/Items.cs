namespace ST.Database
{
	/// <summary>
	/// The records an ST action can create, find, save or give the id of; each names the Selected
	/// record of its class (Option is FieldOption).
	/// </summary>
	public enum SelectableItems
	{
		Profile,
		Option,
		Session,
		Stage,
		ProfileData,
	}

	/// <summary>
	/// The records whose name an ST action reads or writes (for Session, the default session's
	/// notes).
	/// </summary>
	public enum NamedItem
	{
		Profile,
		Option,
		Session,
		Field,
	}
}
