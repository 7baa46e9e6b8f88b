/*
 * Stores cups and carfiles on the server in a MySQL database, as the implementation of
 * ServerDataProvider. Each method builds one MySqlCommand and runs it through the DBConnection
 * created from a ServerCredential, together with an error text for that call. Cups live in cu_Cup,
 * carfile rows with their binary Data in cu_Carfile, and the file names of each carfile in
 * cu_File, keyed by Carfile_ID. Listing loads metadata only; the binary Data is fetched separately
 * by GetCarfileData.
 */
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using System.Text;

namespace obdeza.cu.DataProvider
{
	public class MySQLServerDataProvider : ServerDataProvider
	{
		/// <summary>
		/// Connection settings taken from the credential, kept alongside the connection built from
		/// them.
		/// </summary>
		private DBConnectionStringBuilder _cuCsb;
		private DBConnection _cuConn;

		/// <summary>
		/// Only copies the four credential values into the builder and hands the resulting string
		/// to DBConnection.
		/// </summary>
		public MySQLServerDataProvider(ServerCredential c)
		{
			_cuCsb = new DBConnectionStringBuilder();
			_cuCsb.Server = c.Server;
			_cuCsb.Database = c.Db;
			_cuCsb.UserID = c.User;
			_cuCsb.Password = c.Password;
			_cuConn = new DBConnection(_cuCsb.ToString());
		}

		#region Cups

		/// <summary>
		/// Makes two round trips: the Sim_ID is looked up by its short name first, then the cup row
		/// is inserted with it.
		/// </summary>
		public override void AddCup(Model.Cup cup)
		{
			MySqlCommand cmd = new MySqlCommand("SELECT Sim_ID FROM `Sim` WHERE NameShort = 'iRacing' LIMIT 0, 1");
			string simID = _cuConn.ExecuteScalar(cmd, "Sim_ID konnte nicht ermittelt werden!").ToString();
			cmd = new MySqlCommand($"INSERT INTO cu_Cup (Cup_ID ,Sim_ID ,Name ,relPath) VALUES ('{cup.Id}', ?simID, ?name, ?relPath)");
			cmd.Parameters.AddWithValue("?simID", simID);
			cmd.Parameters.AddWithValue("?name", cup.Name ?? string.Empty);
			cmd.Parameters.AddWithValue("?relPath", cup.RelativePath ?? string.Empty);
			_cuConn.ExecuteNonQuery(cmd, "Neuer Cup konnte nicht hinzugefügt werden!");
		}

		public override void RemoveCup(Model.Cup cup)
		{
			MySqlCommand cmd = new MySqlCommand(string.Format("DELETE FROM cu_Cup WHERE Cup_ID = '{0}'", cup.Id));
			_cuConn.ExecuteNonQuery(cmd, "Cup konnte nicht entfernt werden!");
		}

		/// <summary>
		/// The query does not filter by league, so every cup row, or every enabled one, is added to
		/// the given league. The league is cleared first, so the returned count equals the rows
		/// read; enabled cups come first, then the rest sorted by name.
		/// </summary>
		public override int GetCups(Model.League league, bool enabledOnly = false)
		{
			Factory fac = iRacingFactory.Exemplar();
            string enabled = enabledOnly ? " WHERE Enabled = 1" : "";
			MySqlCommand cmd = new MySqlCommand($"SELECT Cup_ID, Name, relPath, Enabled FROM cu_Cup{enabled} ORDER BY Enabled DESC, Name");
			MySqlDataReader dr = _cuConn.ExecuteReader(cmd, "Cups konnten nicht ermittelt werden!");
			league.Clear();
			while (dr.Read())
			{
				// Cup_ID is stored as text and parsed back into a Guid.
				league.Add(fac.CreateCup(new System.Guid(dr.GetString("Cup_ID")), league,  dr.GetString("relPath"), dr.GetString("Name"), dr.GetBoolean("Enabled")));
			}
			// The reader is closed before returning because the same connection object serves
			// every later command.
			dr.Close();
			return league.Count;
		}

		public override void UpdateCup(Model.Cup cup)
		{
			MySqlCommand cmd = new MySqlCommand(string.Format("UPDATE cu_Cup SET Name = ?name, relPath = ?relPath, Enabled = ?enabled WHERE Cup_ID = '{0}'", cup.Id));
			cmd.Parameters.AddWithValue("?name", cup.Name ?? string.Empty);
			cmd.Parameters.AddWithValue("?relPath", cup.RelativePath ?? string.Empty);
			// Unlike AddCup, this also writes Enabled.
			cmd.Parameters.AddWithValue("?enabled", cup.Enabled);
			_cuConn.ExecuteNonQuery(cmd, "Cup konnte nicht aktualisiert werden!");
		}

		#endregion

		#region Carfiles

		/// <summary>
		/// New carfiles are stored unpublished (Published 0), with Size taken from the length of
		/// Data and Uploaded set to the local time of this call. The member Id goes into the
		/// Filename column, and the file names follow in a second command.
		/// </summary>
		public override void AddCarfile(Model.Carfile cf, List<string> files)
		{
			MySqlCommand cmd = new MySqlCommand(
					$"insert into cu_Carfile (Carfile_ID, Cup_ID, Filename, Size, Firstname, Lastname, " +
					"Uploaded, Published, Data) values" +
					$"('{cf.ID}', '{cf.Cup.Id}', ?member, {cf.Data.Length}, ?firstname, ?lastname, " +
					"?uploaded, 0, ?data)");
			MySqlParameter uploaded = new MySqlParameter { ParameterName = "?uploaded", MySqlDbType = MySqlDbType.DateTime };
			// MediumBlob typing sends Data as binary.
			MySqlParameter data = new MySqlParameter { ParameterName = "?data", MySqlDbType = MySqlDbType.MediumBlob };
			uploaded.Value = System.DateTime.Now;
			data.Value = cf.Data;
			cmd.Parameters.AddWithValue("?member", $"{cf.MemberID}");
			cmd.Parameters.AddWithValue("?firstname", cf.Firstname ?? string.Empty);
			cmd.Parameters.AddWithValue("?lastname", cf.Lastname ?? string.Empty);
			cmd.Parameters.Add(uploaded);
			cmd.Parameters.Add(data);
			_cuConn.ExecuteNonQuery(cmd, "Neues Carfile konnte nicht hinzugefügt werden!");
			// With no file names the second insert is skipped entirely.
			if (files.Count > 0)
			{
				string fileq = $"insert into cu_File (File_ID, Carfile_ID, Filename) values ";
				cmd = new MySqlCommand();
				int fileIndex = 0;
				foreach (string file in files)
				{
					// Each file gets a new File_ID and its own numbered parameter; for two files
					// the text ends with "(…, ?file0),(…, ?file1),".
					fileq += $"('{System.Guid.NewGuid()}', '{cf.ID}', ?file{fileIndex}),";
					cmd.Parameters.AddWithValue($"?file{fileIndex}", file ?? string.Empty);
					fileIndex++;
				}
				// Replaces the trailing comma with a semicolon so the multi-row VALUES list is
				// complete.
				fileq = fileq.Substring(0, fileq.Length - 1) + ";";
				cmd.CommandText = fileq;
				_cuConn.ExecuteNonQuery(cmd, "Neues Carfile konnte nicht hinzugefügt werden (Files)!");
			}
		}

		public override void RemoveCarfile(Model.Carfile cf)
		{
			// The file rows are deleted before the carfile row they refer to, both in one command.
			MySqlCommand cmd = new MySqlCommand($"DELETE FROM cu_File WHERE Carfile_ID = '{cf.ID}'; DELETE FROM cu_Carfile WHERE Carfile_ID = '{cf.ID}';");
			_cuConn.ExecuteNonQuery(cmd, "Carfile konnte nicht entfernt werden!");
		}

		/// <summary>
		/// Fills the cup with one Carfile per member group, collecting its file names into Files
		/// but leaving Data empty. The LEFT OUTER JOIN yields one row per file, or a single row
		/// with a null file name when a carfile has none.
		/// </summary>
		public override int GetCarfilesWithoutData(Model.Cup cup, bool publishedOnly)
		{
			// cf.Filename is read under the alias Member_ID, which matches AddCarfile storing the
			// member Id in that column.
			string query = $"SELECT cf.Carfile_ID, cf.Cup_ID, cf.Filename " +
						$"Member_ID, cf.Size, cf.Firstname, cf.Lastname, " +
						$"f.Filename, " +
						$"cf.Uploaded, cf.Published " +
						$"FROM cu_Carfile cf " +
						$"LEFT OUTER JOIN cu_File f ON cf.Carfile_ID = f.Carfile_ID " +
						$"WHERE cf.Cup_ID = '{cup.Id}'";
			if (publishedOnly) { query += " and Published = 1"; }
			query += " ORDER BY Published, Lastname, Firstname, Filename";
			MySqlCommand cmd = new MySqlCommand(query);
			MySqlDataReader dr = _cuConn.ExecuteReader(cmd, "Carfile-Infos konnten nicht geladen werden!");
			cup.Clear();
			string lastID = string.Empty;
			string newID = string.Empty;
			Model.Carfile carfile = null;
			List<string> files = new List<string>();
			while (dr.Read())
			{
				// Rows are grouped by consecutive Member_ID values: a new Carfile starts whenever
				// the value differs from the previous row, and the names collected so far go to
				// the previous one. Rows A, A, B give A two files and B one.
				newID = dr.GetString("Member_ID");
				if (lastID != newID)
				{
					if (carfile != null)
					{
						carfile.Files = files.ToArray();
						files.Clear();
					}
					carfile = new Model.Carfile(new System.Guid(dr.GetString("Carfile_ID")), 
								newID, 
								cup, 
								dr.GetString("Firstname"), dr.GetString("Lastname"),
								null, dr.GetDateTime("Uploaded"), dr.GetBoolean("Published"));
					cup.Add(carfile);
					lastID = newID;
				}
				// Column 6 is f.Filename; it is null for a carfile without cu_File rows, which
				// then ends with an empty Files array.
				if (!dr.IsDBNull(6)) { files.Add(dr.GetString("Filename")); }
			}
			// The last group is never followed by a change of Member_ID, so its names are attached
			// after the loop.
			if (carfile != null)
			{
				carfile.Files = files.ToArray();
			}
			dr.Close();
			return cup.Count;
		}

		/// <summary>
		/// Data stays unchanged when no row matches. The Downloaded counter is raised either way,
		/// with the same command reused under new text after the reader is closed.
		/// </summary>
		public override void GetCarfileData(ref Model.Carfile cf)
		{
			string queryData = string.Format("SELECT Data FROM cu_Carfile WHERE Carfile_ID = '{0}'", cf.ID);
			string queryView = string.Format("UPDATE cu_Carfile SET Downloaded = Downloaded + 1 WHERE Carfile_ID = '{0}'", cf.ID);
			MySqlCommand cmd = new MySqlCommand(queryData);
			MySqlDataReader dr = _cuConn.ExecuteReader(cmd, "Carfile konnte nicht heruntergeladen werden!");
			if (dr.HasRows)
			{
				dr.Read();
				cf.Data = (byte[])dr.GetValue(0);
			}
			dr.Close();
			cmd.CommandText = queryView;
			_cuConn.ExecuteNonQuery(cmd, "Der Download-Zähler konnte nicht erhöht werden!");
		}

		/// <summary>
		/// Published is set with the literal '1' here and '0' in UnpublishCarfile; listing with
		/// publishedOnly compares against 1.
		/// </summary>
		public override void PublishCarfile(Model.Carfile cf)
		{
			MySqlCommand cmd = new MySqlCommand(string.Format("UPDATE cu_Carfile SET Published = '1' WHERE Carfile_ID = '{0}'", cf.ID));
			_cuConn.ExecuteNonQuery(cmd, "Carfile konnte nicht veröffentlicht werden!");
		}

		public override void UnpublishCarfile(Model.Carfile cf)
		{
			MySqlCommand cmd = new MySqlCommand(string.Format("UPDATE cu_Carfile SET Published = '0' WHERE Carfile_ID = '{0}'", cf.ID));
			_cuConn.ExecuteNonQuery(cmd, "Carfile konnte nicht gesperrt werden!");
		}

		/// <summary>
		/// Only the first and last name change; null names are stored as empty strings.
		/// </summary>
		public override void UpdateCarfileDrivername(Model.Carfile cf)
		{
			MySqlCommand cmd = new MySqlCommand($"UPDATE cu_Carfile SET Firstname = ?firstname, Lastname = ?lastname WHERE Carfile_ID = '{cf.ID}'");
			cmd.Parameters.AddWithValue("?firstname", cf.Firstname ?? string.Empty);
			cmd.Parameters.AddWithValue("?lastname", cf.Lastname ?? string.Empty);
			_cuConn.ExecuteNonQuery(cmd, "Fahrername konnte nicht aktualisiert werden!");
		}


		#endregion //Carfiles

	}
}
