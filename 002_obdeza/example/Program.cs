/*
 * Console tool with two commands, chosen by the first argument and the exact argument count.
 * "setup" writes server.cuk in the working folder, registers a league with its login, password and
 * admin password, reads that league back and adds a cup to it. "publish" reads server.cuk, loads
 * the league's cups and their carfile entries, and publishes every entry not yet published. It
 * returns 0 after either command and 1 with a usage text for anything else.
 */
using System;
using obdeza.cu.DataProvider;
using obdeza.cu.Model;

namespace obdeza.cu.example
{
    /// <summary>
    /// Example of the library's admin calls: sets up server.cuk, a league and a cup, then
    /// publishes the carfiles uploaded to that league.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 10 && args[0] == "setup")
            {
                // server.cuk points at the config database; the league's credential at its own database.
                ServerCredential config = new ServerCredential(args[1], args[2], args[4], args[5]);
                config.SaveToFile("server.cuk");

                MySQLServerConfigDataProvider provider = MySQLServerConfigDataProvider.Exemplar(config);
                League league = new League("Beispiel-Liga", "BSP");
                // The league's own credential differs from the config one only in the database
                // name, args[3] instead of args[2].
                provider.AddLeague(league, args[6], args[7], new ServerCredential(args[1], args[3], args[4], args[5]));
                provider.SetAdminPassword(league, args[8]);

                // The AddCup call goes through the ServerDataProvider of the object that GetLeague
                // returns, not through the league built above.
                league = provider.GetLeague(args[6], args[7], args[8]);
                league.ServerDataProvider.AddCup(iRacingFactory.Exemplar().CreateCup(league, args[9], "Beispiel-Cup", true));
                Console.WriteLine("server.cuk geschrieben, " + league + " mit Beispiel-Cup angelegt.");
                return 0;
            }

            if (args.Length == 4 && args[0] == "publish")
            {
                League league = MySQLServerConfigDataProvider.Exemplar(new ServerCredential("server.cuk")).GetLeague(args[1], args[2], args[3]);
                // GetCups fills the league, which is why the loop below can enumerate it as a list
                // of cups.
                league.ServerDataProvider.GetCups(league);
                foreach (Cup cup in league)
                {
                    // This loads the cup's carfile entries, which the inner loop then walks.
                    league.ServerDataProvider.GetCarfilesWithoutData(cup, false);
                    foreach (Carfile cf in cup)
                    {
                        if (!cf.Published)
                        {
                            league.ServerDataProvider.PublishCarfile(cf);
                            // The flag is set locally as well, so the in-memory entry matches what
                            // was just published.
                            cf.Published = true;
                            Console.WriteLine("Freigegeben: " + cup.Name + ": " + cf);
                        }
                    }
                }
                return 0;
            }

            // Reached with a wrong count or an unknown command; for example, "publish" with three
            // arguments lands here.
            Console.WriteLine("Aufruf: setup <host> <configDb> <leagueDb> <dbUser> <dbPassword> <login> <password> <adminPassword> <cupRelPath>");
            Console.WriteLine("        publish <login> <password> <adminPassword>   (liest server.cuk im aktuellen Ordner)");
            return 1;
        }
    }
}
