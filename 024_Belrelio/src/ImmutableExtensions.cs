/*
 * Extension methods that keep the caller's static type: Seal freezes and returns the same
 * instance, and GetSealedVersion may return a sealed copy.
 */
namespace Belrelio
{
	public static class ImmutableExtensions
	{
		public static T Seal <T> (this T immutable) where T : Immutable
		{
			immutable.SealInternal();
			return immutable;
		}
		
		public static T GetSealedVersion <T> (this T immutable) where T : Immutable
		{
			return immutable.GetSealed() as T;
		}
	}
}
