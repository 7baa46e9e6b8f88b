/*
 * Keeps leagues, cups and carfile records in one JSON document on disk and maps them to and from
 * the Model types for the client side. The whole document is read once into the json field when
 * the instance is built. Every query walks that in-memory tree by Id, and every Add, Remove or
 * Update changes the tree and then rewrites the complete file with SaveFile. One shared instance
 * is handed out through Exemplar and replaced through Reload, so all callers see the same tree.
 * Later changes to the file on disk are not seen until Reload.
 */
using System.Linq;
using System.Text.Json;

namespace obdeza.cu.DataProvider
{
	public class JsonClientDataProvider : ClientDataProvider
	{
		/// <summary>
		/// The shared instance; null until the first Exemplar or Reload call.
		/// </summary>
		private static JsonClientDataProvider _exemplar = null;
		private string _jsonFilename = string.Empty;
		private System.Version _version;
		private Json json;

		/// <summary>
		/// Creates the instance only on the first call; later calls return that same instance and
		/// ignore every argument, so switching to another file name needs Reload.
		/// </summary>
		public static JsonClientDataProvider Exemplar
			(Factory factory, string jsonFilename, bool overwriteIfExists, System.Version cuVersion = null)
		{
			if (_exemplar == null)
			{
				_exemplar = new JsonClientDataProvider(factory, jsonFilename, overwriteIfExists, cuVersion);
			}
			return _exemplar;
		}

		/// <summary>
		/// Builds a fresh instance and rereads the file, replacing the one Exemplar returns;
		/// references taken earlier keep the old tree.
		/// </summary>
		public static void Reload(Factory factory, string jsonFilename, bool overwriteIfExists, System.Version cuVersion = null)
		{
			_exemplar = new JsonClientDataProvider(factory, jsonFilename, overwriteIfExists, cuVersion);
		}

		/// <summary>
		/// Loading happens here, so a missing file is created on disk at once and an unreadable one
		/// makes the constructor throw.
		/// </summary>
		protected JsonClientDataProvider(Factory factory, string jsonFilename, bool overwriteIfExists, System.Version cuVersion = null) : base(factory)
		{
			_jsonFilename = jsonFilename;
			_version = cuVersion;
			LoadFile();
		}

		private void SaveFile()
		{
			// The output is indented, and the file is overwritten in full rather than appended to.
			string fileContent = JsonSerializer.Serialize<Json>(json, new JsonSerializerOptions { WriteIndented = true });
			System.IO.File.WriteAllText(_jsonFilename, fileContent);
		}

		private void LoadFile()
		{
			// Any failure, including malformed JSON or I/O errors, surfaces as
			// ClientOpenConnectionException with the original as inner exception.
			try { 
				if (System.IO.File.Exists(_jsonFilename))
				{
					string fileContent = System.IO.File.ReadAllText(_jsonFilename);
					json = System.Text.Json.JsonSerializer.Deserialize<Json>(fileContent);
				}
				else
				{
					// A new document gets a version right away, and UpdateFileVersion also saves,
					// so the file exists after the first load even if nothing is added; with no
					// cuVersion the stored version is 0.0.0.0.
					json = new Json();
					UpdateFileVersion(_version ?? new System.Version(0, 0, 0));
				}
			}
			catch (System.Exception ex)
			{
				throw new ClientOpenConnectionException("Carfiles.json konnte nicht gelesen werden!", ex);
			}
		}

		public override System.Version GetFileVersion()
		{
			string ver = json.Version;
			if (ver.Length == 5)
			{
				ver += ".0";
			}
			return new System.Version(ver);
		}

		/// <summary>
		/// Returns new Model objects holding leagues and their cups only, with true passed for
		/// every cup; carfiles are loaded per cup through GetCarfiles.
		/// </summary>
		public override System.Collections.Generic.List<Model.League> GetLeagues()
		{
			System.Collections.Generic.List<Model.League> list = new System.Collections.Generic.List<Model.League>();
			foreach (JsonLeague jl in json.Leagues)
			{
				Model.League league = new Model.League(jl.Id, jl.Name, jl.NameShort);
				foreach (JsonCup jc in jl.Cups)
				{
					league.Add(new Model.iRacingCup(jc.Id, league, jc.RelativePath, jc.Name, true));
				}
				list.Add(league);
			}
			return list;
		}

		/// <summary>
		/// Appends the stored carfiles to the given cup through the base-class factory and returns
		/// how many were stored, or 0 when the league or cup Id is not in the document. The cup is
		/// not cleared first, so calling twice adds the entries twice.
		/// </summary>
		public override int GetCarfiles(Model.Cup cup)
		{
			int result = 0;
			// select start league
			JsonLeague jl = json.Leagues.Where(l => l.Id == cup.League.Id).FirstOrDefault();
			if (jl != null)
			{
				// select start cup
				JsonCup jc = jl.Cups.Where(u => u.Id == cup.Id).FirstOrDefault();
				if (jc != null)
				{
					result = jc.Carfiles.Count;
					foreach(JsonCarfile jcf in jc.Carfiles)
					{
						cup.Add(_factory.CreateCarfile(jcf.Id, cup, jcf.Member, jcf.Firstname, jcf.Lastname, jcf.Files, jcf.Uploaded, true));
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Only the league Id is compared; names are ignored.
		/// </summary>
		public override bool LeagueExists(Model.League league)
		{
			bool result = json.Leagues.Where(l => l.Id == league.Id).FirstOrDefault() != null;
			return result;
		}

		/// <summary>
		/// A cup counts as existing only under its own league; the same cup Id under another league
		/// gives false.
		/// </summary>
		public override bool CupExists(Model.Cup cup)
		{
			bool result = false;
			// select start league
			JsonLeague jl = json.Leagues.Where(l => l.Id == cup.League.Id).FirstOrDefault();
			if (jl != null)
			{ 
				result = jl.Cups.Where(c => c.Id == cup.Id).FirstOrDefault() != null;
			}
			return result;
		}

		public override bool CarfileExists(Model.Carfile carfile)
		{
			bool result = false;
			// select start league
			JsonLeague jl = json.Leagues.Where(l => l.Id == carfile.Cup.League.Id).FirstOrDefault();
			if (jl != null)
			{
				// select start cup
				JsonCup jc = jl.Cups.Where(c => c.Id == carfile.Cup.Id).FirstOrDefault();
				if (jc != null)
				{
					result = jc.Carfiles.Where(c => c.Id == carfile.ID).FirstOrDefault() != null;
				}
			}
			return result;
		}

		/// <summary>
		/// There is no check for an existing league with the same Id, so a repeated call stores a
		/// second entry; LeagueExists is the check for that.
		/// </summary>
		public override void AddLeague(Model.League league)
		{
			json.Leagues.Add(new JsonLeague()
			{
				Id = league.Id,
				Name = league.Name,
				NameShort = league.NameShort,
			});
			SaveFile();
		}

		/// <summary>
		/// A cup whose league is missing first creates that league from the cup's League values, so
		/// the tree never holds a cup without its parent.
		/// </summary>
		public override void AddCup(Model.Cup cup)
		{
			// select start league
			JsonLeague jl = json.Leagues.Where(l => l.Id == cup.League.Id).FirstOrDefault();
			// if league not exists, create it
			if (jl == null)
			{
				jl = new JsonLeague()
				{
					Id = cup.League.Id,
					Name = cup.League.Name,
					NameShort = cup.League.NameShort,
				};
				json.Leagues.Add(jl);
			}
			jl.Cups.Add(new JsonCup()
			{
				Id = cup.Id,
				Name = cup.Name,
				RelativePath = cup.RelativePath,
			});
			SaveFile();
		}

		/// <summary>
		/// Creates a missing parent league and cup the same way AddCup does before storing the
		/// carfile. MemberID is stored in its string form, and only the names in Files are written,
		/// not Data.
		/// </summary>
		public override void AddCarfile(Model.Carfile carfile)
		{
			// select start league
			JsonLeague jl = json.Leagues.Where(l => l.Id == carfile.Cup.League.Id).FirstOrDefault();
			// if league not exists, create it
			if (jl == null)
			{
				jl = new JsonLeague()
				{
					Id = carfile.Cup.League.Id,
					Name = carfile.Cup.League.Name,
					NameShort = carfile.Cup.League.NameShort,
				};
				json.Leagues.Add(jl);
			}
			// select start cup
			JsonCup jc = jl.Cups.Where(c => c.Id == carfile.Cup.Id).FirstOrDefault();
			// if cup not exists, create it
			if (jc == null)
			{
				jc = new JsonCup()
				{
					Id = carfile.Cup.Id,
					Name = carfile.Cup.Name,
					RelativePath = carfile.Cup.RelativePath,
				};
				jl.Cups.Add(jc);
			}
			// now we can add our carfile
			jc.Carfiles.Add(new JsonCarfile()
			{
				Id = carfile.ID,
				Member = carfile.MemberID.ToString(),
				Firstname = carfile.Firstname,
				Lastname = carfile.Lastname,
				Uploaded = carfile.Uploaded,
				Files = carfile.Files,
			});
			SaveFile();
		}

		/// <summary>
		/// Removing the league entry also drops all its cups and carfiles from the document.
		/// </summary>
		public override void RemoveLeague(Model.League league)
		{
			// select start league
			JsonLeague jl = json.Leagues.Where(l => l.Id == league.Id).FirstOrDefault();
			// remove league from json
			json.Leagues.Remove(jl);
			SaveFile();
		}

		/// <summary>
		/// Nothing is saved when the league is not found.
		/// </summary>
		public override void RemoveCup(Model.Cup cup)
		{
			// select start league
			JsonLeague jl = json.Leagues.Where(l => l.Id == cup.League.Id).FirstOrDefault();
			if (jl != null)
			{
				// select start cup
				JsonCup jc = jl.Cups.Where(c => c.Id == cup.Id).FirstOrDefault();
				// remove cup from league
				jl.Cups.Remove(jc);
				SaveFile();
			}
		}

		/// <summary>
		/// Saves only when both the league and the cup were found.
		/// </summary>
		public override void RemoveCarfile(Model.Carfile carfile)
		{
			// select start league
			JsonLeague jl = json.Leagues.Where(l => l.Id == carfile.Cup.League.Id).FirstOrDefault();
			if (jl != null)
			{
				// select start cup
				JsonCup jc = jl.Cups.Where(c => c.Id == carfile.Cup.Id).FirstOrDefault();
				if (jc != null)
				{
					JsonCarfile jcf = jc.Carfiles.Where(c => c.Id == carfile.ID).FirstOrDefault();
					// remove carfile from cup
					jc.Carfiles.Remove(jcf);
					SaveFile();
				}
			}
		}

		/// <summary>
		/// Only Name and RelativePath are copied; the Id stays as the lookup key.
		/// </summary>
		public override void UpdateCup(Model.Cup cup)
		{
			// select start league
			JsonLeague jl = json.Leagues.Where(l => l.Id == cup.League.Id).FirstOrDefault();
			if (jl != null)
			{
				// select start cup
				JsonCup jc = jl.Cups.Where(u => u.Id == cup.Id).FirstOrDefault();
				// update cup
				jc.Name = cup.Name;
				jc.RelativePath = cup.RelativePath;
				SaveFile();
			}
		}

		public override void UpdateFileVersion(System.Version newVersion)
		{
			json.Version = string.Format("{0}.{1}.{2}.0", newVersion.Major, newVersion.Minor, newVersion.Build);
			SaveFile();
		}
	}
}
