namespace DalmeRex
{
	/// <summary>
	/// Result of the database calls.
	/// </summary>
	public enum DatabaseError
	{
		NoError,
		AlreadyConnected,
		CannotOpen,
		NotConnected,
		GeneralError,
		DuplicateKey
	}

	/// <summary>
	/// The engine a Database is connected to.
	/// </summary>
	public enum DatabaseType
	{
		JET,
		SQLServer
	}

	/// <summary>
	/// How replication settles a record changed on both sides (stored as a number, 0 by default).
	/// </summary>
	public enum SyncConflict
	{
		NewestWins = 0
	}
}
