using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Toolkit;

/// <summary>
/// Turns each config table kept as text (<name>.tsv: a header of the record's field names, then
/// one row a line, tab-separated) into <name>.pb, the bytes of the table's own Database wrapper.
/// </summary>
public static class Tables
{
	/// <summary>Table name (as the loaders fread it) to its Database wrapper.</summary>
	static readonly Dictionary<string, Type> wrappers = new Dictionary<string, Type> {
		{ "achievements", typeof(Database.Achievements) }, { "alliance_badges", typeof(Database.AllianceBadges) },
		{ "alliance_portal", typeof(Database.AlliancePortals) }, { "animations", typeof(Database.Animations) },
		{ "billing_packages", typeof(Database.BillingPackages) }, { "building_classes", typeof(Database.BuildingClasses) },
		{ "buildings", typeof(Database.Buildings) }, { "characters", typeof(Database.Characters) },
		{ "credits", typeof(Database.Credits) }, { "decos", typeof(Database.Decos) }, { "effects", typeof(Database.Effects) },
		{ "experience_levels", typeof(Database.ExperienceLevels) }, { "faq", typeof(Database.Faqs) },
		{ "globals", typeof(Database.Globals) }, { "god", typeof(Database.Gods) },
		{ "golden_cup_count", typeof(Database.GoldenCupCounts) }, { "hero", typeof(Database.Heros) },
		{ "hero_skill", typeof(Database.HeroSkills) }, { "hints", typeof(Database.Hints) }, { "huodong", typeof(Database.Huodongs) },
		{ "locales", typeof(Database.Locales) }, { "missions", typeof(Database.Missions) },
		{ "newbie_guide", typeof(Database.NewbieGuides) }, { "npcs", typeof(Database.Npcs) },
		{ "obstacles", typeof(Database.Obstacles) }, { "particle_emitters", typeof(Database.ParticleEmitters) },
		{ "projectiles", typeof(Database.Projectiles) }, { "qudao", typeof(Database.Qudaos) },
		{ "Renovate", typeof(Database.Renovates) }, { "resource_packs", typeof(Database.ResourcePacks) },
		{ "resources", typeof(Database.Resources) }, { "shields", typeof(Database.Shields) }, { "spells", typeof(Database.Spells) },
		{ "texts", typeof(Database.Texts) }, { "townhall_levels", typeof(Database.TownhallLevels) }, { "traps", typeof(Database.Traps) },
		// The sample model BytesSample reads (StreamingAssets/samples).
		{ "levels", typeof(Data.Levels) }, { "lev", typeof(Data.Lev) },
	};

	/// <summary>
	/// Also writes the folder's version list ("name version" a line), the version being a hash of
	/// the table's bytes, so a client holding an older copy downloads the new one.
	/// </summary>
	public static void makeAll(string dir)
	{
		List<string> version = new List<string>();
		string[] files = Directory.GetFiles(dir, "*.tsv");
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string tsv in files) {
			string name = Path.GetFileNameWithoutExtension(tsv);
			byte[] pb = make(name, File.ReadAllLines(tsv));
			File.WriteAllBytes(Path.Combine(dir, name + ".pb"), pb);
			version.Add(name + " " + Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(pb)).Substring(0, 8));
		}
		File.WriteAllLines(Path.Combine(dir, "version"), version);
	}

	/// <summary>
	/// The element type is the wrapper's name less its final s (Buildings: Building; Lev holds
	/// IntArrays); fields a row does not name keep their defaults.
	/// </summary>
	public static byte[] make(string name, string[] lines)
	{
		Type wrapper = wrappers[name];
		Type element = wrapper == typeof(Data.Lev) ? typeof(Data.IntArray) : wrapper.Assembly.GetType(wrapper.FullName.Substring(0, wrapper.FullName.Length - 1));
		string[] header = lines[0].Split('\t');
		ArrayList rows = new ArrayList();
		for (int i = 1; i < lines.Length; i++) {
			if (lines[i].Trim().Length == 0) {
				continue;
			}
			string[] cells = lines[i].Split('\t');
			object row = Activator.CreateInstance(element);
			for (int c = 0; c < header.Length && c < cells.Length; c++) {
				set(row, header[c].Trim(), cells[c].Replace("\\n", "\n"), name, i + 1);
			}
			rows.Add(row);
		}
		B2Serial table = (B2Serial)Activator.CreateInstance(wrapper);
		FieldInfo list = wrapper.GetField("datas") ?? wrapper.GetField("counts");
		list.SetValue(table, rows);
		MemoryStream ms = new MemoryStream();
		table.writeObject(new B2Output(ms));
		return ms.ToArray();
	}

	static void set(object row, string field, string text, string table, int line)
	{
		Type t = row.GetType();
		PropertyInfo p = t.GetProperty(field);
		FieldInfo f = p == null ? t.GetField(field) : null;
		Type type = p != null ? p.PropertyType : f != null ? f.FieldType : null;
		if (type == null) {
			throw new ArgumentException(table + ".tsv line " + line + ": " + t.Name + " has no field " + field);
		}
		// A list of ints is written 1,2,3.
		object v = type == typeof(string) ? text : type == typeof(bool) ? (object)(text == "1" || text.ToLower() == "true")
			: type == typeof(ArrayList) ? new ArrayList(Array.ConvertAll(text.Split(','), int.Parse))
			: Convert.ChangeType(text.Length == 0 ? "0" : text, type, CultureInfo.InvariantCulture);
		if (p != null) {
			p.SetValue(row, v);
		} else {
			f.SetValue(row, v);
		}
	}
}
