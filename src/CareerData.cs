namespace WFRP_Character_Sheet;

public partial class Career
{
    /// <summary>
    /// Every career of the rulebook that the species tables name.
    /// Per level: characteristics split by ' ', skills, talents and trappings split by ';'.
    /// </summary>
    public static List<Career> GetAllCareerLocal(Character parent)
    {
        return new List<Career>
        {
            // Academics
            C(parent, Class.Academics, "Apothecary's Apprentice|Apothecary|Master Apothecary|Apothecary-General", "B3 S1 S3 G1",
                "T Dex Int|Fel|WP|Ag",
                "Consume Alcohol;Heal;Language(Classical);Lore(Chemistry);Lore(Medicine);Lore(Plants);Trade(Apothecary);Trade(Poisons)|Charm;Haggle;Lore(Science);Gossip;Language(Guilder);Perception|Intuition;Leadership;Research;Secret Signs(Guilder)|Intimidate;Ride(Horse)",
                "Concoct;Craftsman(Apothecary);Etiquette(Scholars);Read/Write|Criminal;Dealmaker;Etiquette(Guilders);Pharmacist|Coolheaded;Master Tradesman(Apothecary);Resistance(Poison);Savant(Apothecary)|Acute Sense(Taste);Etiquette(Nobles);Savant(Medicine);Savvy",
                "Book(Blank);Healing Draught;Leather Jerkin;Pestle & Mortar|||",
                "Trade(Apothecary)"),
        }.Concat(CareersB(parent)).ToList();
    }

    private static Career C(Character parent, Class clss, string names, string statuses, string characteristics, string skills, string talents, string trappings, string mainSkillName)
    {
        return new Career(parent, clss, names.Split('|'), "TODO",
            statuses.Split(' ').Select(x => new Status(x[0] switch { 'B' => Status.Standing.Brass, 'S' => Status.Standing.Silver, _ => Status.Standing.Gold }, int.Parse(x[1..]))).ToArray(),
            Rows(characteristics, ' '), Rows(skills, ';'), Rows(talents, ';'), Rows(trappings, ';'), mainSkillName);
    }

    private static IndirectArray<IndirectArray<string>> Rows(string levels, char separator)
    {
        var rows = new IndirectArray<IndirectArray<string>>();
        foreach (var level in levels.Split('|'))
        {
            var row = new IndirectArray<string>();
            row.AddRange(level.Split(separator, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            rows.Add(row);
        }
        return rows;
    }
}
