namespace ixroto
{
	/// <summary>
	/// Whether the user's keyboard input is on; ChatPannel turns it off while its text box is
	/// shown.
	/// </summary>
	public static class UserKeyboard
	{
		public static bool Enabled = true;

		public static void DisabledAll()
		{
			Enabled = false;
		}

		public static void EnableAll()
		{
			Enabled = true;
		}
	}
}
