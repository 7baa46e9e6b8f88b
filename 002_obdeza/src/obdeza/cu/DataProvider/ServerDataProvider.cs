/*
 * Defines the storage operations on the server for cups and carfiles; MySQLServerDataProvider
 * implements them with SQL tables. Callers list metadata with GetCups and GetCarfilesWithoutData,
 * which fill the League or Cup passed to them, and fetch a carfile's binary content separately
 * with GetCarfileData.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using obdeza.cu.Model;

namespace obdeza.cu.DataProvider
{
	/// <summary>
	/// Holds no state; each member is one storage operation, and publishing changes a flag on an
	/// existing carfile rather than adding anything.
	/// </summary>
	public abstract class ServerDataProvider
	{
		#region abstract methods

		#region Cups

		/// <summary>
		/// Adds a Cup
		/// </summary>
		/// <param name="cup">the cup</param>
		public abstract void AddCup(Cup cup);

		/// <summary>
		/// Removes a cup
		/// </summary>
		/// <param name="cup">the cup</param>
		public abstract void RemoveCup(Cup cup);

		/// <summary>
		/// Gets all cups to a League
		/// </summary>
		/// <param name="league">the league</param>
		/// <returns>the number of records</returns>
		public abstract int GetCups(League league, bool enabledOnly = false);

		/// <summary>
		/// Updates a cup
		/// </summary>
		/// <param name="cup">the cup</param>
		public abstract void UpdateCup(Cup cup);
		#endregion //cups

		#region Carfiles
		/// <summary>
		/// Adds a carfile
		/// </summary>
		/// <param name="cf">the carfile</param>
		public abstract void AddCarfile(Carfile cf, List<String> files);

		/// <summary>
		/// Removes a carfile
		/// </summary>
		/// <param name="cf"></param>
		public abstract void RemoveCarfile(Carfile cf);

		/// <summary>
		/// Gets all carfile-records for a cup (without data!)
		/// </summary>
		/// <param name="cup">the cup</param>
		/// <returns>the number of records</returns>
		public abstract int GetCarfilesWithoutData(Cup cup, bool publishedOnly);

		/// <summary>
		/// loads the data of a carfile into the carfile
		/// </summary>
		/// <param name="cf">the carfile</param>
		public abstract void GetCarfileData (ref Carfile cf);

		/// <summary>
		/// Publish a carfile
		/// </summary>
		/// <param name="cf">the carfile</param>
		public abstract void PublishCarfile(Carfile cf);
		/// <summary>
		/// Unpublish a carfile
		/// </summary>
		/// <param name="cf">the carfile</param>
		public abstract void UnpublishCarfile(Carfile cf);
		/// <summary>
		/// Changes only the stored first and last name of an existing carfile.
		/// </summary>
		public abstract void UpdateCarfileDrivername(Carfile cf);

		#endregion //Carfiles

		#endregion

	}
}
