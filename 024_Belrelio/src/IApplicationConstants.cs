namespace Belrelio
{
	/// <summary>
	/// The application's named constants (names, addresses, product license names), registered in
	/// the container by the program.
	/// </summary>
	public interface IApplicationConstants
	{
		object this[string name] { get; }
	}
}
