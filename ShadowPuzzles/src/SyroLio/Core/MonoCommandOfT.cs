namespace SyroLio.Core
{
	/// <summary>
	/// A MonoCommand whose AsyncToken hands responders the command itself, typed T.
	/// </summary>
	public abstract class MonoCommand<T> : MonoCommand where T : MonoCommand<T>
	{
		public new AsyncToken<T> AsyncToken { get; private set; }

		internal override void CreateToken()
		{
			base.CreateToken();
			AsyncToken = new AsyncToken<T>();
		}

		internal override void CompleteToken(bool success)
		{
			base.CompleteToken(success);
			AsyncToken.Complete((T)this, success);
		}
	}
}
