/*
 * Sort direction, stored as 0 for ascending and 1 for descending.
 */
namespace GALRENO.Persistence.ORMetadata
{
	public enum OrderByDirection
	{
		Ascending = 0,
		Descending = 1
	}
}
