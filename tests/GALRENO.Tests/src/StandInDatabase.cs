using System;
using System.IO;
using Mono.Data.Sqlite;

namespace GALRENO.Tests
{
	/// <summary>
	/// Makes a new stand-in database from stubs/uniform-db's schema and seed, and reads it back.
	/// </summary>
	public class StandInDatabase
	{
		public static string Create()
		{
			string path = Path.Combine(Path.GetTempPath(), "uniform-" + Guid.NewGuid().ToString("N") + ".db");
			SqliteConnection.CreateFile(path);
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "uniform-db");
			Execute(path, File.ReadAllText(Path.Combine(folder, "schema.sql")));
			Execute(path, File.ReadAllText(Path.Combine(folder, "seed.sql")));
			return path;
		}

		/// <summary>
		/// The file behind the TEST alias of App.config.
		/// </summary>
		public const string AliasPath = "/tmp/galreno-tests-uniform.db";

		/// <summary>
		/// Makes the TEST alias's database anew, returns its path.
		/// </summary>
		public static string CreateForAlias()
		{
			File.Copy(Create(), AliasPath, true);
			return AliasPath;
		}

		public static string ConnectionString(string path)
		{
			return "user id=user;data source=" + path + ";password=pw";
		}

		public static void Execute(string path, string sql)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + path))
			{
				connection.Open();
				new SqliteCommand(sql, connection).ExecuteNonQuery();
			}
		}

		public static object Scalar(string path, string sql)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + path))
			{
				connection.Open();
				return new SqliteCommand(sql, connection).ExecuteScalar();
			}
		}
	}
}
