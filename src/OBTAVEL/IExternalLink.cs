namespace OBTAVEL
{
	/// <summary>
	/// Marks an object that leads out of the application (a store page, an ad).
	/// </summary>
	public interface IExternalLink
	{
	}
}
