/*
 * Plain data classes with public get/set properties. Json holds a version string and a tree of
 * leagues, cups and carfiles that mirrors the model classes. JsonSettings holds a sim path and a
 * list of saved logins. Each constructor starts its child list empty rather than null, so a tree
 * built in code can be appended to at once.
 */
using System;
using System.Collections.Generic;

namespace obdeza.cu.DataProvider
{
    public class JsonSettings
    {
        public string IRacingPath { get; set; }
        public List<Login> Logins { get; set; }

        public JsonSettings()
        {
            Logins = new List<Login>();
        }
    }

    public class Json
    {
        public string Version { get; set; }
        public List<JsonLeague> Leagues { get; set; }

        public Json()
        {
            Leagues = new List<JsonLeague>();
        }
    }

    public class JsonLeague
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string NameShort { get; set; }
        public List<JsonCup> Cups { get; set; }

        public JsonLeague()
        {
            Cups = new List<JsonCup>();
        }
    }

    public class JsonCup
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string RelativePath { get; set; }
        public List<JsonCarfile> Carfiles { get; set; }

        public JsonCup()
        {
            Carfiles = new List<JsonCarfile>();
        }
    }

    public class JsonCarfile
    {
        public Guid Id { get; set; }
        public string Member { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        /// <summary>
        /// Left null by the constructor, unlike the list properties of the other classes here.
        /// </summary>
        public string[] Files { get; set; }
        public DateTime Uploaded { get; set; }

        public JsonCarfile()
        {
        }
    }

    public class Login
    {
        public string User { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Joins user and password with " - ". For example, user "a" and password "b" give "a - b".
        /// </summary>
        public override string ToString()
        {
            return User + " - " + Password;
        }
    }
}
