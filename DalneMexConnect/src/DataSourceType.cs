/*
 * Defines two data source kinds as enum values.
 */
namespace DalneMex.Connect {
	public enum DataSourceType {
		/// <summary>
		/// First member with value zero, so default(DataSourceType) is System.
		/// </summary>
		System,
		User,
	}
}
