/*
 * Models a spell a character can memorise and builds the catalogue of spells to choose from.
 * Static builders create new Spell objects bound to a Character: a generic arcane list stamped
 * with any requested lore, one list per lore, and a petty list. GetAllSpellsLocal and
 * GetAllArcaneSpellsLocal combine these lists, and Lookup searches the result by name, optionally
 * narrowed by the "Name(Lore)" text that ToString writes. Each instance reads its character
 * through Parent to turn characteristic wording in Range, Target and Duration into numbers, to
 * price learning in XP, to check eligibility and to append itself to the memorised list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using WFRP_Character_Sheet.Layout;
using EditContext = Microsoft.AspNetCore.Components.Forms.EditContext;

namespace WFRP_Character_Sheet;

// CN => Casting Number
public class Spell : ICharacterElement, IAddable
{
    /// <summary>
    /// Casting number, held as a Property&lt;int&gt; rather than a bare int. The full constructor
    /// gives it a name and the character, and AddParent binds it to the character again. It is a
    /// public field, so Newtonsoft.Json serialises it. Parent is excluded from JSON, so a loaded
    /// spell has its CN value but must go through AddParent to be tied to a character again.
    /// </summary>
    public Property<int> CN;
    /// <summary>
    /// Name and Lore together identify a spell in CanAddToCharacter and ToString, while Lookup
    /// compares the name alone. Every builder call constructs new objects, so two Spell instances
    /// from separate calls are never the same reference. All comparisons here therefore go by these
    /// values.
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Rules text shown as written. Unlike Target, Range and Duration, it never passes through
    /// CharacteristicsProcess, so wording such as "Willpower Bonus" inside a description stays as
    /// words and does not change with the character's values.
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Raw target text such as "1", "You", "Special" or "AoE (Willpower Bonus yards)". Only this
    /// raw form is stored and serialised; the numeric form is derived each time it is read.
    /// </summary>
    public string Target { get; set; }
    /// <summary>
    /// Recomputed on every read from the parent's current characteristics, so the result follows
    /// advances without storing anything. It is kept out of JSON because it depends on Parent,
    /// which is not serialised either. Reading it while Parent is null fails inside
    /// CharacteristicsProcess.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] public string TargetProcessed => CharacteristicsProcess(Target);

    /// <summary>
    /// Raw range text, e.g. "Willpower yards", "Touch" or "1 yard". It stays in characteristic-name
    /// form so that the same Spell object shows current numbers as the character's values change.
    /// </summary>
    public string Range { get; set; }
    /// <summary>
    /// Same derivation as TargetProcessed. If "Willpower" is one of
    /// Characteristic.CharacteristicNames and that characteristic's current value is 42, then
    /// "Willpower yards" reads back as "42 yards".
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] public string RangeProcessed => CharacteristicsProcess(Range);
    /// <summary>
    /// Raw duration text such as "Willpower Bonus Rounds", "Instant" or "Until the next sunrise".
    /// Text that contains no characteristic name comes back from DurationProcessed unchanged.
    /// </summary>
    public string Duration { get; set; }
    [Newtonsoft.Json.JsonIgnore] public string DurationProcessed => CharacteristicsProcess(Duration);

    /// <summary>
    /// Replaces characteristic wording with the parent's numbers in two passes over
    /// Characteristic.CharacteristicNames. The first pass turns each "&lt;name&gt; Bonus" into that
    /// characteristic's bonus, and the second turns each remaining bare "&lt;name&gt;" into its
    /// current value. Both lookups convert the long name with Characteristic.LongToShort before
    /// asking Parent, so the text must use the long names. Parent must be set. Strings are
    /// immutable, so the stored property keeps its raw text and only the returned copy carries
    /// numbers.
    /// </summary>
    private string CharacteristicsProcess(string str)
    {
        // The bonus pass must run first. If bare names were replaced first, "Willpower Bonus
        // yards" would become "42 Bonus yards". The "<name> Bonus" pattern could then no longer
        // match, and the bonus would never be substituted.
        foreach (var characteristic in Characteristic.CharacteristicNames)
        {
            // string.Replace matches ordinally and case-sensitively and replaces every occurrence
            // in one call. Only the exact capitalised name followed by a space and "Bonus" is
            // caught. With a bonus of 4, "Willpower Bonus Rounds" becomes "4 Rounds".
            str = str.Replace(characteristic + " Bonus", Parent.GetCharacteristicBonus(Characteristic.LongToShort(characteristic)).ToString());
        }

        // Second pass over the same names. By now every "<name> Bonus" has become digits, so this
        // pass only meets bare names and cannot change the bonuses just written.
        foreach (var characteristic in Characteristic.CharacteristicNames)
        {
            // Substitutes CurrentValue, not the bonus. "Willpower yards" with a current value of
            // 38 yields "38 yards". Text that uses both forms gets the bonus where "Bonus"
            // followed the name and the full value elsewhere.
            str = str.Replace(characteristic, Parent.GetCharacteristic(Characteristic.LongToShort(characteristic)).CurrentValue.ToString());
        }

        // When no name occurs, the text comes back unchanged, e.g. "Touch", "Instant" or
        // "Special". The unit words after a name keep their own capitalisation, so "Strength Bonus
        // Yards" becomes something like "3 Yards".
        return str;
    }

    /// <summary>
    /// Lore of the spell. Generic arcane spells take whatever lore the builder was asked for, so
    /// one spell name such as "Bolt" exists once per lore. Each copy is told apart by this value in
    /// CanAddToCharacter and in the text ToString writes.
    /// </summary>
    public SpellLore Lore { get; set; }

    /// <summary>
    /// Derived from Lore rather than stored, so a spell is petty exactly when its lore is
    /// SpellLore.Petty. It selects the 50-per-step pricing branch in CostToAddToCharacter and the
    /// bare-name form in ToString.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] public bool Petty => Lore == SpellLore.Petty;
    /// <summary>
    /// Set to true by the full constructor when Lore is in SpellLoreExtensions.ChaosLores. It has a
    /// setter and no JsonIgnore, so it is serialised. A loaded spell keeps the stored flag instead
    /// of recomputing it from Lore. A chaos spell costs 0 XP and is limited instead by the matching
    /// Chaos Magic talent in CanAddToCharacter.
    /// </summary>
    public bool Chaos { get; set; }

    /// <summary>
    /// Back-reference to the owning character. It is excluded from JSON so that a serialised spell
    /// does not embed the character. The processed texts, pricing, eligibility and adding all read
    /// characteristics, XP, talents or memorised spells through it, so it must be non-null before
    /// any of them run.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] public Character Parent { get; set; }
    /// <summary>
    /// Binds a spell with no parent, such as one made by the parameterless constructor during
    /// loading, to its character. It sets both this spell's Parent and the parent of CN, so the
    /// spell and its casting-number property refer to the same character.
    /// </summary>
    public void AddParent(Character Parent)
    {
        this.Parent = Parent;
        // Hands the character on to the casting-number property, the same step the full
        // constructor performs when it passes parent into the Property<int> constructor.
        CN.AddParent(Parent);
    }

    /// <summary>
    /// Leaves Parent null and CN, the texts and Lore at their defaults. Newtonsoft.Json can create
    /// the object through this constructor and then fill the serialised members. AddParent must
    /// follow before any derived or character-dependent member is read.
    /// </summary>
    public Spell()
    {
    }

    /// <summary>
    /// Builds a fully bound spell. Arguments come in the order name, description, casting number,
    /// range, target, duration, lore, and every catalogue entry below follows that order. Range,
    /// target and duration are all strings, so if an entry swapped two of them the fields would
    /// swap without any compile error.
    /// </summary>
    public Spell(Character parent, string Name, string Desc, int CN, string Range, string Target, string Duration, SpellLore Lore)
    {
        // Parent is set directly here. AddParent is not called, because CN is created with the
        // same parent a few lines below.
        Parent = parent;
        this.Name = Name;
        this.Description = Desc;
        // The property's name is the spell name, a space, the lore's enum name and " CN". The
        // generic Bolt built with SpellLore.Aqshy gets "Bolt Aqshy CN", so generic spells sharing
        // a name across lores still get distinct property names.
        this.CN = new Property<int>(Name + " " + System.Enum.GetName(typeof(SpellLore), Lore) + " CN", parent, CN);
        this.Range = Range;
        this.Target = Target;
        this.Duration = Duration;
        this.Lore = Lore;
        // Chaos is only ever switched on here, never off, so it stays at its default of false for
        // every lore outside ChaosLores. The test uses the Lore just assigned, so generic arcane
        // spells stamped with a chaos lore are flagged as well.
        if (SpellLoreExtensions.ChaosLores.Contains(this.Lore))
        {
            Chaos = true;
        }
    }

    /// <summary>
    /// Returns the arcane spells for the given lore, or for every lore when lore is null, followed
    /// by every petty spell. Petty spells are added whatever the lore. Each call builds new Spell
    /// objects bound to parent, so a caller may change the returned list or its items without
    /// affecting later calls.
    /// </summary>
    public static List<Spell> GetAllSpellsLocal(Character parent, SpellLore? lore = null)
    {
        var allSpells = new List<Spell>();
        // Arcane spells come first, so a FindAll over the result lists them ahead of any petty
        // spell with the same name.
        allSpells.AddRange(GetAllArcaneSpellsLocal(parent, lore));
        // Petty spells ignore the lore filter, so a lookup narrowed to a lore still finds a petty
        // spell by name.
        allSpells.AddRange(GetAllPettySpellsLocal(parent));
        return allSpells;
    }

    /// <summary>
    /// Builds the arcane catalogue. With a lore, it returns the generic arcane spells stamped with
    /// that lore plus that lore's own list. Without one, it stamps the generic spells once for each
    /// entry of SpellLoreExtensions.SpellLores and then appends the ten lore lists named in the
    /// else branch. All spells are bound to parent.
    /// </summary>
    public static List<Spell> GetAllArcaneSpellsLocal(Character parent, SpellLore? lore = null)
    {
        // lore is nullable so that null can mean every lore. The switch below then matches on the
        // nullable value directly.
        if (lore != null)
        {
            // The generic spells are created with lore.Value as their Lore. Bolt here reports the
            // requested lore, and its CN property is named after it.
            var allSpells = GetAllArcaneSpellsLoreLocal(parent, lore.Value);
            // Each case appends the lore's own spells after the generic ones, and the combined
            // list is returned below in that order.
            switch (lore)
            {
                case SpellLore.Ghur:
                    allSpells.AddRange(GetAllGhurSpellsLocal(parent));
                    break;
                case SpellLore.Hysh:
                    allSpells.AddRange(GetAllHyshSpellsLocal(parent));
                    break;
                case SpellLore.Aqshy:
                    allSpells.AddRange(GetAllAqshySpellsLocal(parent));
                    break;
                case SpellLore.Azyr:
                    allSpells.AddRange(GetAllAzyrSpellsLocal(parent));
                    break;
                case SpellLore.Ghyran:
                    allSpells.AddRange(GetAllGhyranSpellsLocal(parent));
                    break;
                case SpellLore.Chamon:
                    allSpells.AddRange(GetAllChamonSpellsLocal(parent));
                    break;
                case SpellLore.Shyish:
                    allSpells.AddRange(GetAllShyishSpellsLocal(parent));
                    break;
                case SpellLore.Ulgu:
                    allSpells.AddRange(GetAllUlguSpellsLocal(parent));
                    break;
                case SpellLore.Hedgecraft:
                    allSpells.AddRange(GetAllHedgecraftSpellsLocal(parent));
                    break;
                case SpellLore.Witchery:
                    allSpells.AddRange(GetAllWitcherySpellsLocal(parent));
                    break;
                // Choosing Tzeentch also brings in the Dhar list. Those spells keep SpellLore.Dhar
                // as their Lore, so filtering this result by Lore shows them as Dhar. Lookup
                // compares only names, so a "(Tzeentch)" string can still return them.
                case SpellLore.Tzeentch:
                    allSpells.AddRange(GetAllTzeentchSpellsLocal(parent));
                    allSpells.AddRange(GetAllDharSpellsLocal(parent));
                    break;
                // Dhar on its own gives the generic spells stamped Dhar plus the Dhar list,
                // without the Tzeentch spells.
                case SpellLore.Dhar:
                    allSpells.AddRange(GetAllDharSpellsLocal(parent));
                    break;
                // A lore with no case here, Petty for instance, writes "<name> is not complete" to
                // the console. The caller still receives the generic arcane spells stamped with
                // that lore.
                default:
                    Console.WriteLine(Enum.GetName(typeof(SpellLore), lore.Value) + " is not complete");
                    break;
            }
            // No duplicate filtering happens. If a generic spell and a lore spell shared a name,
            // both would be in the list and both would match in Lookup.
            return allSpells;
        }
        else
        {
            // Otherwise, collect everything
            var allSpells = new List<Spell>();
            // Adds one full copy of the generic arcane spells for each lore in SpellLores, each
            // copy stamped with its lore. An unfiltered search for a generic name such as "Bolt"
            // therefore returns one match per entry.
            foreach (var loreIter in SpellLoreExtensions.SpellLores)
            {
                allSpells.AddRange(GetAllArcaneSpellsLoreLocal(parent, loreIter));
            }
            // These appends cover ten lores. The Tzeentch and Dhar lists are reached only through
            // the lore-specific branch above, so a lookup without a lore cannot return a spell
            // that exists only in those two lists.
            allSpells.AddRange(GetAllGhurSpellsLocal(parent));
            allSpells.AddRange(GetAllHyshSpellsLocal(parent));
            allSpells.AddRange(GetAllAqshySpellsLocal(parent));
            allSpells.AddRange(GetAllAzyrSpellsLocal(parent));
            allSpells.AddRange(GetAllGhyranSpellsLocal(parent));
            allSpells.AddRange(GetAllChamonSpellsLocal(parent));
            allSpells.AddRange(GetAllShyishSpellsLocal(parent));
            allSpells.AddRange(GetAllUlguSpellsLocal(parent));
            allSpells.AddRange(GetAllHedgecraftSpellsLocal(parent));
            allSpells.AddRange(GetAllWitcherySpellsLocal(parent));
            // Result order is the generic spells grouped by lore first, then the ten lore lists in
            // the order appended.
            return allSpells;
        }
    }

    // Witchery
    private static List<Spell> GetAllWitcherySpellsLocal(Character parent)
    {
        // Each entry passes casting number, range, target and duration, then SpellLore.Witchery,
        // to the full constructor. Wording such as "Willpower Bonus yards" or "Willpower Days"
        // stays as text and is turned into numbers later by CharacteristicsProcess. "Special" and
        // "Instant" pass through unchanged.
        return new List<Spell>
        {
            new(parent, "Blight", "You may target either a well, a field, or a domestic animal. If you successfully cast the spell, the target suffers from a blight:\n• A blighted well becomes instantly brackish and stagnant\n• Any crops currently planted in a Blighted field rot overnight\n• A blighted animal sickens. The afflicted beast no longer produces anything (cows produce no milk, hens produce no eggs, coats and hides grow mangy and unusable) and will die in 10–SL days", 14, "Willpower Bonus yards", "Special", "Special", SpellLore.Witchery),
            new(parent, "Creeping Menace", "You summon a swarm of creeping, slithering creatures to harass your foes. Each target affected is immediately engaged by a swarm of Giant Rats, Giant Spiders, or Snakes. Use the standard profiles for the relevant creature type, adding the Swarm Trait. For your Action you may make a Challenging (+0) Charm Animal Test to direct 1 or more swarms to attack a different target. When the spell ends, any remaining swarms disappear into the shadows.", 6, "Willpower yards", "1", "Willpower Bonus Rounds", SpellLore.Witchery),
            new(parent, "Curse of Crippling Pain", "Stabbing a crude representation of your target — a doll or puppet — you inflict crippling pain. When successfully cast, choose which hit location to stab:\n• Leg – Leg becomes useless, as if it was Amputated (see page 180). If running, the target also gains the Prone Condition and takes falling Damage.\n• Arm – Arm becomes useless, as if it was Amputated (see page 180). If target was holding anything in that hand, it is automatically dropped.\n• Body – Target doubles up in agony, gaining +1 Fatigued Condition, and must pass a Hard (–20) Endurance Test or gain the Prone Condition.\n• Head – Target gains the Stunned Condition, and must pass an Average (+20) Endurance Test or gain the Unconscious Condition for the Duration.\nWhile the spell is in effect, for your Action you may make a Channelling Test, stabbing the doll again, to affect a different location.", 10, "Willpower yards", "1", "Willpower Bonus Rounds", SpellLore.Witchery),
            new(parent, "Curse of Ill-Fortune", "The ingredient for this spell is something belonging to the target, either a personal possession or a strand of hair. For the duration, your target suffers bad luck. Laces snap, chairs break, and other minor narrative effects inconvenience them. The target suffers a penalty of –10 to all Tests, in addition to any other modifiers, and may not spend Fortune points.", 8, "Willpower Bonus miles", "1", "Willpower Bonus Days", SpellLore.Witchery),
            new(parent, "Haunting Horror", "You target a single location, such as a house or clearing, and inflict haunting dreams and waking nightmares on any who enter there. Those entering while the spell is in effect are unnerved by eerie sensations, flitting shadows, and whispered voices lurking on the threshold of hearing. Unless they possess the Arcane Magic (Witchcraft) Talent, they gain +1 Fatigued Condition. Then, unless they pass an Average (+0) Cool Test, they gain another +1 Fatigued Condition and the Broken Condition, both of which are only removed upon leaving the location.", 8, "Touch", "AoE (a single location)", "Willpower Days", SpellLore.Witchery),
            new(parent, "The Evil Eye", "You lock eyes with a single target, who must be looking at you. Perform an Opposed Intimidate/Cool Test, adding any SL from your casting roll to your result. Your opponent gains 1 Fatigued Condition per +2 SL by which you win. If you win by 6+ SL, your opponent gains the Broken Condition.", 6, "Willpower yards", "Special", "Instant", SpellLore.Witchery),
        };
    }

    // Hedgecraft
    private static List<Spell> GetAllHedgecraftSpellsLocal(Character parent)
    {
        // Every casting number in this list is 0. Ranges such as "You" and "Touch" contain no
        // characteristic names, while "AoE (Fellowship Bonus Yards)" shows that any characteristic
        // in CharacteristicNames is replaced, not just Willpower.
        return new List<Spell>
        {
            new(parent, "Goodwill", "You create an atmosphere conducive to friendliness and good spirits. All Fellowship Tests within the Area of Effect receive a bonus of +10, and Animosity and Hatred Psychologies have no effect.", 0, "You", "AoE (Fellowship Bonus Yards)", "Willpower Bonus Rounds", SpellLore.Hedgecraft),
            new(parent, "Mirkride", "Speaking ancient words of magic, your spirit leaves your body, stepping into the Hedge, the dark space between the material world and the spirit realm. For the duration, your stand apart from the world, able to witness it invisibly, but not affect it in any way. Physical barriers are no impediment to you, and you may walk through non-magical obstacles at will. Your body remains in place, immobile and insensate.\n\nAt the end of the spell you will be pulled suddenly back to your body. If your body is killed while you are walking the Hedge, your spirit will wander aimlessly for eternity.", 0, "You", "You", "Willpower Bonus minutes", SpellLore.Hedgecraft),
            new(parent, "Nepenthe", "You mutter words of power over a premade potion of herbs, magically transforming it into a potent philtre. If drunk while the spell is in effect, the target may choose to completely forget one individual, permanently.", 0, "Touch", "You", "Willpower Bonus Rounds", SpellLore.Hedgecraft),
            new(parent, "Nostrum", "You incant a spell over an already prepared draught, imbuing it with magical power. If drunk while the spell is in effect, the target immediately heals your Willpower Bonus in Wounds and is cured of one disease. For every +2 SL you may cure an extra disease.", 0, "Touch", "Special", "Willpower Bonus Rounds", SpellLore.Hedgecraft),
            new(parent, "Part the Branches", "Your pupils dilate as you complete your incantation, and you are able to see into the Spirit world. This allows you to perceive invisible creatures, spirits, and Daemons, even those marked as impossible to see.", 0, "You", "You", "Willpower minutes", SpellLore.Hedgecraft),
            new(parent, "Protective Charm", "You imbue a protective charm with a spell of protection. Those bearing the charm gain the Magic Resistance Talent. If they already have that Talent, the charm does nothing more.", 0, "Touch", "Special", "Willpower Bonus days", SpellLore.Hedgecraft),
        };
    }

    // Lore of Hysh
    private static List<Spell> GetAllHyshSpellsLocal(Character parent)
    {
        // Hysh spells, built fresh on every call. The duration "Target’s intelligence bonus
        // Rounds" is in lower case, so the case-sensitive replacement leaves it as words. That
        // fits a value belonging to the target rather than the caster.
        return new List<Spell>
        {
            new(parent, "Banishment","You send a cleansing halo of Hysh out from hands, affecting all creatures within the Area of Effect whose Toughness is lower than your Willpower. Targets with the Undead and Daemonic Creature Traits gain the Unstable Creature Trait (see page 343). If they already have the Unstable Trait, they are reduced to 0 Wounds.", 12, "You", "AoE (Willpower Bonus yards)", "Instant",SpellLore.Hysh),
            new(parent, "Blinding Light","You emit a bright, blinding flash of light from your hand or staff. Everyone looking at you, unless they possess the Arcane Magic (Light) Talent, receives +SL Blinded Conditions.", 5, "Willpower yards", "You", "Instant",SpellLore.Hysh),
            new(parent, "Clarity of Thought","You calm your target’s mind, allowing them to think clearly. All negative modifiers on their thinking processes — from Conditions, Mental Mutations, Psychologies, or any other source — are ignored while the spell is in effect.", 6, "Touch", "1", "Intelligence minutes",SpellLore.Hysh),
            new(parent, "Daemonbane","You summon a blast of Hysh that passes through the border between the Realm of Chaos and the material world. The Casting Test is Opposed by the target making a Willpower Test. If you win, you obliterate a target with the Daemonic Creature Trait with a blinding white light, sending it back whence it came. If the spell successfully banishes a Daemon, everyone looking at your target, unless they possess the Arcane Magic (Hysh) Talent, receives +SL Blinded Conditions.", 10, "Willpower Bonus yards", "1", "Instant",SpellLore.Hysh),
            new(parent, "Healing Light","Your target glows with a bright, cleansing light (equivalent light to a campfire), healing Intelligence Bonus + Willpower Bonus Wounds. If the Target passes a Very Hard (–20) Endurance Test, 1 Corruption point gained in the last hour is also lost.", 9, "Willpower Bonus yards", "1", "Instant",SpellLore.Hysh),
            new(parent, "Net of Amyntok","You cast a delicate net woven from strands of Hysh over your targets, whose minds are overcome with conundrums and puzzles, leaving them paralysed with indecision. Targets gain +1 Stunned Condition, which they cannot lose while the spell is in effect. When recovering from the Condition, targets test their Intelligence instead of the Endurance Skill. Targets with the Bestial Creature Trait are immune to this spell.", 8, "Intelligence Bonus yards", "1", "Target’s intelligence bonus Rounds",SpellLore.Hysh),
            new(parent, "Phâ’s Protection","You summon a protective aura of pure, holy light. Profane creatures — those with the Undead or Daemonic Creature Trait, those with mutations, and those with more Corruption than their Willpower Bonus and Toughness Bonus combined — cannot enter the Area of Effect. Any already within the Area gain the Broken Condition until they leave. Creatures within the Area cannot gain any Corruption points while the spell is active.", 10, "You", "AoE (Willpower Bonus yards)", "Willpower Bonus Rounds",SpellLore.Hysh),
            new(parent, "Speed of Thought","A lattice of Hysh overlays your mind, allowing you to think rapidly. Gain a bonus of +20 to Intelligence and Initiative.", 8, "You", "You", "Willpower Bonus Rounds",SpellLore.Hysh),
        };
    }

    // Lore of Chamon
    private static List<Spell> GetAllChamonSpellsLocal(Character parent)
    {
        // Chamon spells. "Toughness Bonus Rounds" on Glittering Robe shows the bonus pass working
        // for Toughness as well, using the parent's Toughness bonus.
        return new List<Spell>
        {
            new(parent, "Crucible of Chamon","You channel Chamon into a single non-magical, metallic object, such as a weapon or piece of armour. The item melts, dripping to the floor as molten metal, cooling almost immediately. If held, the item is dropped. If worn, the wearer takes a hit like a magic missile with Damage equal to your Willpower Bonus that ignores Toughness Bonus. While the object is destroyed, the metal retains its base value, and may be used by a smith as raw material.", 7, "Willpower Bonus yards", "1", "Instant",SpellLore.Chamon),
            new(parent, "Enchant Weapon","You encase a single non-magical weapon with heavy bands of Chamon , enhancing its potency. For the duration of the spell it counts as magical, gains a bonus to Damage equal to your Willpower Bonus, and gains the Unbreakable Quality (see page 298). For every +3 SL you may also add 1 Quality or remove 1 Flaw from the weapon, while the spell is in effect.", 6, "Touch", "Special", "Willpower Bonus rounds",SpellLore.Chamon),
            new(parent, "Feather of Lead","Calling on the golden wind, you alter the density of your target’s belongings, raising or lowering their weight. For the duration of the spell, choose one effect for everyone within the area of effect:\n\t• Count as Encumbered\n\t• Do not count as Encumbered\nSee page 293 for details on Encumbrance.", 5, "Willpower yards", "AoE (Willpower Bonus yards)", "Willpower Bonus rounds",SpellLore.Chamon),
            new(parent, "Fool’s Gold","You weave Chamon into a non-magical object made of metal, fundamentally altering its alchemical nature. For the duration of the spell, all metal in the object becomes gold. This is not an illusion: it has actually transformed into gold. When the spell ends, the item reverts to its original metal. This spell can ruin good weapons, make armour too heavy to wear, and turn lead coins into something much more appealing. Spot effects arising from this spell are left in the hands of the GM.", 4, "Touch", "1", "Willpower minutes",SpellLore.Chamon),
            new(parent, "Forge of Chamon","You alter the quality of a single item made of metal. You may add 1 Quality or remove 1 Flaw. For every +2 SL, you may add another Quality or remove another Flaw.", 9, "Willpower Bonus yards", "Special", "Willpower minutes",SpellLore.Chamon),
            new(parent, "Glittering Robe","Wild flurries of Chamon whirl around you, deflecting blows and intercepting missiles and magical attacks. Gain the Ward (9+) Creature Trait (see page 343) against all attacks and spells targeting you. Each hit successfully saved increases the Ward’s effectiveness by 1, to a maximum of Ward (3+).", 5, "You", "You", "Toughness Bonus Rounds",SpellLore.Chamon),
            new(parent, "Mutable Metal","You touch a non-magical object made of metal, which instantly becomes warm to the touch as you squeeze Chamon into it. You may bend and mangle the object with an Average (+20) Strength Test. If you wish to make a more complex alteration, you may attempt an Average (+20) Trade (Smith, or similar) Test instead.", 5, "Touch", "1", "Willpower Bonus Rounds",SpellLore.Chamon),
            new(parent, "Transmutation of Chamon","You wrench Chamon from the metals worn by your foes, and the earth itself, briefly transforming the flesh of your enemies into metal. This is a magic missile affecting all in the Area of Effect, with a Damage equal to your Willpower Bonus; the spell ignores Toughness Bonus and inflicts +1 Blinded, Deafened, and Stunned Condition, all of which last for the duration of the spell. All affected targets gain +1 Armour Point from the gold wrapped about their bodies, but also suffer from Suffocation (see page 181). If targets die while the spell is in effect, they are permanently encased in a shell of base metals, a macabre reminder of the risks of sorcery.", 12, "Willpower yards", "AoE (Willpower Bonus yards)", "Willpower Bonus Rounds",SpellLore.Chamon),
        };
    }

    // Lore of Ghyran
    private static List<Spell> GetAllGhyranSpellsLocal(Character parent)
    {
        // Ghyran spells. "Initiative Bonus miles" on Lie of the Land becomes the caster's
        // Initiative bonus followed by "miles". A duration of "Special" stays text.
        return new List<Spell>
        {
            new(parent, "Barkskin","You cause the target’s skin to become hard and rough like the bark of a tree. While affected by the spell, add +2 to the target’s Toughness Bonus, but suffer a penalty of –10 to Agility and Dexterity.", 3, "Touch", "1", "Willpower Bonus Rounds",SpellLore.Ghyran),
            new(parent, "Earthblood","To cast this spell, you must be in direct contact with the earth. Standing barefoot counts. For the duration of the spell, any creatures in direct contact with the earth within AoE heal Wounds equal to your Willpower Bonus at the start of every Round.", 6, "You", "AoE (Willpower Bonus yards)", "Willpower Bonus Rounds",SpellLore.Ghyran),
            new(parent, "Earthpool","On casting the spell, you immediately disappear into the ground in a wild torrent of Ghyran . You appear at the start of the next Round at any point within your Willpower in yards, erupting from the earth violently. For every +2 SL you may increase the distance travelled by your Willpower in yards. Any enemies engaged by you on your appearance gain the Surprised Condition. This spell will not allow you to move through stone but will allow you to move through water.", 6, "You", "You", "Instant",SpellLore.Ghyran),
            new(parent, "Fat of the Land","You flood the target’s body with nourishing Ghyran. The target need not eat or drink, but will still excrete as normal, though any leavings will be verdant green.", 4, "Touch", "1", "Willpower Bonus days",SpellLore.Ghyran),
            new(parent, "Forest of Thorns","This spell may only target a patch of earth (though the patch can be very small). You cause a dense knot of wickedly spiked brambles and tangled vines to burst upwards, covering the Area of Effect.\nWhile the spell is active, anyone attempting to traverse the area on foot without the Arcane Magic (Life) Talent must make a Hard (–20) Agility Test. Failure means they gain 1 Bleeding Condition, and 1 Entangled Condition, with your Willpower used for its Strength. After the spell concludes, the growth remains, but loses its preternatural properties.", 6, "Willpower yards", "AoE (Willpower Bonus yards)", "Willpower Bonus days",SpellLore.Ghyran),
            new(parent, "Lie of the Land","Touching the earth, your senses flow through the Ghyran tracing the nearby area. After communing for 1 minute, you receive a detailed mental map of all-natural features — land, forests, rivers, but not settlements — within range. Settlements may be alluded to — areas of clear terrain, or dug trenches, for example. Each time you increase the range with SL increases the time taken communing with the land by +1 minute.", 5, "Initiative Bonus miles", "You", "Special",SpellLore.Ghyran),
            new(parent, "Lifebloom","You cause Ghyran to flood an area that is blighted or desolate. You may target either a dry riverbed, well, field, or a domestic animal. If you successfully cast the spell, the target bursts to life\n \t• A dry river begins to flow once again\n \t• A dry or polluted well becomes clean and fresh\n \t• A planted field, vineyard or orchard bursts into life, with all crops immediately reaching full ripeness\n \t• A sick or unproductive animal becomes healthy. The affected beast is now healthily productive (cows produce milk, hens lay eggs, coats and hides of sheep and cows are healthy and lustrous) and any diseases are cured.", 8, "Willpower Bonus yards", "Special", "Special",SpellLore.Ghyran),
            new(parent, "Regenerate","Your target gains the Regenerate Creature Trait (see page 341).", 6, "Touch", "1", "Willpower Bonus Rounds",SpellLore.Ghyran),
        };
    }

    // Lore of Azyr
    private static List<Spell> GetAllAzyrSpellsLocal(Character parent)
    {
        // Azyr spells. Ranges like "Initiative yards" take the full Initiative value, while areas
        // like "AoE (Initiative Bonus yards)" take its bonus. The bonus pass runs first, so both
        // can appear in one spell without clashing.
        return new List<Spell>
        {
            new(parent, "Cerulean Shield","You encase yourself in a crackling cage of sparking electricity and Azyr . For the spell’s duration, gain +SL Armour Points to all locations against melee attacks. If attacked by metal weapons — such as daggers, swords, and spears with metal tips — your attacker takes +Willpower Bonus Damage.", 7, "You", "You", "Willpower Bonus Rounds",SpellLore.Azyr),
            new(parent, "Comet of Casandora","You channel all the Azyr you can muster and reach out to the skies, calling down a comet to wreak havoc amongst your foes. Select a target point within range. At the end of the next round, make an Average (+0) Perception Test. For every +SL you achieve, you may move your point of impact by Initiative Bonus yards. For every –SL, the GM will move the point of impact by Initiative Bonus yards in a random direction. Comet of Casandora then acts as a magical missile with Damage +12 that hits all targets in the Area of Effect, who also gain +1 Ablaze and the Prone Condition.", 10, "Initiative yards", "AoE (Initiative Bonus yards)", "Special",SpellLore.Azyr),
            new(parent, "Fate’s Fickle Fingers","All allies within the Area of Effect, excluding those with the Arcane Magic (Heavens) Talent, create a single pool for their Fortune Points. All may draw on the pool, first come, first served. When the spell ends, you reallocate any remaining Fortune Points as fairly as possible.", 6, "You", "AoE (Initiative Bonus yards)", "Willpower Bonus Rounds",SpellLore.Azyr),
            new(parent, "Starcrossed","While this spell is active, you can spend Fortune Points to force an opponent to reroll Tests.", 7, "Willpower yards", "1", "Initiative Bonus Rounds",SpellLore.Azyr),

            new(parent, "T’Essla’s Arc","A crackling bolt of lightning shoots from your fingertips, striking your target. This is a magic missile with Damage +10 that inflicts +1 Blinded condition.", 7, "Willpower yards", "1", "Instant",SpellLore.Azyr),
            new(parent, "The First Portent of Amul","Gain +1 Fortune Point. For every +2 SL, gain +1 more. Any of these points unused at the end of the Duration are lost.", 3, "You", "You", "Initiative Bonus Rounds",SpellLore.Azyr),
            new(parent, "The Second Portent of Amul","Gain +SL Fortune Points. For every +2 SL, gain +1 additional Fortune point. Any unused points at the end of the Duration are lost.", 6, "You", "You", "Initiative Bonus Rounds",SpellLore.Azyr),
            new(parent, "The Third Portent of Amul","Gain +1 Fate Point. If the Fate point is not used by the end of the Duration, it is lost.", 12, "You", "You", "Initiative Bonus Rounds",SpellLore.Azyr),
        };
    }

    // Lore of Ulgu
    private static List<Spell> GetAllUlguSpellsLocal(Character parent)
    {
        // Ulgu spells. Texts with no characteristic name, such as "1 yards" or "Until the next
        // sunrise", come back from the processed properties unchanged.
        return new List<Spell>
        {
            new(parent, "Choking Shadows","You wrap shadowy tendrils of Ulgu around your foes’ necks. Assuming they need to breathe, they gain +1 Fatigued Condition, cannot talk, and are subject to rules for Suffocation (see page 181).", 6, "Willpower Bonus yards", "1", "Willpower Bonus rounds",SpellLore.Ulgu),
            new(parent, "Doppelganger","You weave a mask and cloak of Ulgu around your form, assuming the likeness of another humanoid creature with whom you are familiar (as determined by the GM). Your appearance will automatically fool anyone without the Second Sight Talent, though some may note if any of your mannerisms are incorrect. Those with that Talent must pass a Difficult (–10) Perception Test to notice you are disguising your form. This does not let them see through the spell. They must dispel it to do so.", 10, "You", "You", "Intelligence Bonus minutes",SpellLore.Ulgu),
            new(parent, "Illusion","You spin a web of intricate strands of Ulgu , obfuscating the Area of Effect with an illusory image of your choosing. You will automatically fool anyone without the Second Sight Talent. Those with that Talent must pass a Difficult (–10) Perception Test to notice the illusion. This does not let them see through the spell. They must dispel it to do so.\nThe illusion is, by default, static. For your Action, you may make a Hard (–20) Channelling Test to make the illusion move for that Round.", 8, "Willpower yards", "AoE (Initiative Bonus yards)", "Willpower minutes",SpellLore.Ulgu),
            new(parent, "Mindslip","You conjure delicate threads of Ulgu in your Target’s mind, causing all prior memory of you to disappear for the spell’s duration. Once the spell is over, the Target must pass an Average (+20) Intelligence Test, or the memory loss becomes permanent until dispelled.", 6, "1 yards", "1", "Willpower minutes",SpellLore.Ulgu),
            new(parent, "Mystifying Miasma","You conjure forth a swirling mass of mist shot through with roiling shadow that flits and confounds the senses. Anyone within the mist who does not possess the Arcane Magic (Shadows) Talent is affected by the Miasma, gaining +1 Blinded, Deafened, and Fatigued Condition, which remain for the spell’s duration. Anyone affected attempting to move must pass a Challenging (+0) Perception Test, or gain the Prone Condition. If the spell is dispelled once in play, anyone affected by the spell must make a Routine (+40) Initiative Test, or gain the Stunned Condition.", 6, "Willpower yards", "AoE (Willpower Bonus yards)", "Willpower Bonus Rounds",SpellLore.Ulgu),
            new(parent, "Shadowsteed","You summon forth a shadowy steed. The creature’s unnatural flesh is black as midnight, and at times it appears to be both solid and insubstantial. Use the rules for a riding horse. When the Shadowsteed is out of sunlight, it also gains the following Creature Traits: Dark Vision, Ethereal, Magical, Painless, Stealthy, Stride, Fear (1) and Ward (+9). Even when insubstantial, Shadowsteeds may be ridden. Riders with the Arcane Magic (Shadow) Talent do so with a bonus of +20 to Ride Tests. Those without suffer a penalty of –20 to Ride Tests. Shadowsteeds are tireless, so need no rest (though their unsettled riders might!). As the first rays of dawn break over the horizon the steeds melt into insubstantial mist. If still being ridden when the spell ends, or when dispelled, the rider will suffer Falling Damage (see page 166).", 6, "Willpower Bonus yards", "1", "Until the next sunrise",SpellLore.Ulgu),
            new(parent, "Shadowstep","You create a shadowy portal of Ulgu through the aethyr. You disappear from your current location and immediately appear up to your Willpower yards away. Any enemies Engaged by you on your disappearance or reappearance gain the Surprised Condition.", 8, "Willpower yards", "You", "Instant",SpellLore.Ulgu),
            new(parent, "Shroud of Invisibility","You wrap the target in a shroud of Ulgu . The Target becomes invisible and cannot be perceived by mundane senses. The spell will automatically fool anyone without the Second Sight Talent. Those with the Talent must pass a Challenging (+0) Perception Test to notice that someone is nearby, though they will not be able to pin down the precise location. They must dispel the Shroud of Invisibility to do so . You are still perceptible to the other senses, and the spell will come to an end if you bring attention to yourself by making large noises or attacking someone.", 8, "Touch", "1", "Willpower Bonus Rounds",SpellLore.Ulgu),
        };
    }

    // Lore of Shyish
    private static List<Spell> GetAllShyishSpellsLocal(Character parent)
    {
        // Shyish spells. Every entry passes SpellLore.Shyish, so all of them carry that lore and
        // are grouped under it in the cost and eligibility counts.
        return new List<Spell>
        {
            new(parent, "Caress of Laniph","As you reach out your hand, it appears withered, even skeletal, drawing Shyish from your target’s corpus. This counts as a magic missile with a Damage of +6 that ignores Toughness Bonus and Armour Points. For every 2 Wounds inflicted, you may recover 1 Wound.", 7, "Touch", "Special", "Instant",SpellLore.Shyish),
            new(parent, "Dying Words","Touching the body of a recently departed soul (one that passed away within the last day), you call its soul back briefly. For the spell’s duration, you can communicate with the dead soul, though it cannot take any action other than talking. It is not compelled to answer you, but the dead do not lie.", 6, "Touch", "1", "Willpower Bonus Rounds",SpellLore.Shyish),
            new(parent, "Purple Pall of Shyish","You pull about you a pall fashioned from fine strands of purple magic. Gain +Willpower Bonus Armour Points on all locations, and the Fear (1) Creature Trait (see page 339). For every +2 SL you may increase your Fear rating by 1.", 9, "You", "You", "Willpower Bonus Rounds",SpellLore.Shyish),
            new(parent, "Sanctify","Inscribing a magical circle, you ward it with Shyish, forming an impenetrable barrier to the Undead. Creatures with the Undead Creature Trait cannot enter or leave the circle.", 10, "Touch", "AoE (Willpower Bonus yards)", "Willpower minutes",SpellLore.Shyish),
            new(parent, "Scythe of Shyish","You conjure a magical scythe, which can be wielded in combat, using the Melee (Polearm) Skill. It acts like a normal scythe with a Damage equal to your Willpower Bonus+3. Enemies with the Undead Creature Trait do not receive Advantage when Engaged in combat with you.", 6, "You", "You", "Willpower Bonus Rounds",SpellLore.Shyish),
            new(parent, "Soul Vortex","You hurl a shimmering ball of Shyish which erupts into purple flames, swirling with ghostly faces, mouths agape in silent terror. Targets within the Area of Effect receive +1 Broken Condition. Against targets with the Undead Creature Trait, Soul Vortex is a magic missile with a Damage of +10 that ignores Toughness Bonus and Armour Points.", 8, "Willpower yards", "AoE (Willpower Bonus yards)", "Instant",SpellLore.Shyish),
            new(parent, "Steal Life","Thin strands of purple mist connect you briefly to your target, who wastes away before your very eyes. This counts as a magic missile with a Damage of +6 that ignores Armour Points and inflicts +1 Fatigued Condition. Further, you remove all Fatigued Conditions you currently suffer, and may heal yourself up to half the Wounds the target suffers, rounding up.", 7, "Willpower yards", "1", "Instant",SpellLore.Shyish),
            new(parent, "Swift Passing","Your touch brings the release of death to a single mortally wounded target. If you successfully touch a target with 0 wounds remaining and at least 2 Critical Wounds, death swiftly follows. Further, the target cannot be raised as Undead.", 6, "Touch", "Special", "Instant",SpellLore.Shyish),
        };
    }

    // Lore of Aqshy
    private static List<Spell> GetAllAqshySpellsLocal(Character parent)
    {
        // Aqshy spells. Targets like "AoE (Special)" have nothing to replace, while "Willpower
        // Bonus rounds" becomes the bonus followed by the lower-case unit.
        return new List<Spell>
        {
            new(parent, "Aqshy’s Aegis","You wrap yourself in a fiery cloak of Aqshy, which channels flame into the Aegis. You are completely immune to damage from non-magical fire, including the breath attacks of monsters, and ignore any Ablaze Conditions you receive. You receive the Ward (9+) Creature Trait (see page 343) against magical fire attacks including spells from the Lore of Fire.", 5, "You", "You", "Willpower Bonus rounds",SpellLore.Aqshy),
            new(parent, "Cauterise","Channelling Aqshy through your hands you lay them on an ally’s wounds. Immediately heal 1d10 Wounds and remove all Bleeding Conditions. Further, the wounds will not become infected. Targets without the Arcane Magic (Fire) Talent, must pass a Challenging (+0) Cool Test or scream in agony.. If Failed by –6 or more SL, the target gains the Unconscious Condition and is permanently scarred, waking up 1d10 hours later", 4, "Touch", "1", "Instant",SpellLore.Aqshy),
            new(parent, "Crown of Flame","You channel Aqshy into a majestic crown of inspiring fire about your brow. Gain the Fear (1) Trait and +1 War Leader Talent while the spell is active.\nFor every +2 SL, you may increase your Fear value by +1, or take War Leader Talent again. Furthermore, gain a bonus of +10 on all attempts to Channel and Cast with Aqshy while the spell is in effect.", 8, "You", "You", "Willpower Bonus rounds",SpellLore.Aqshy),
            new(parent, "Flaming Hearts","Your voice takes on a rich resonance, echoing with Aqshy’s fiery passion. Affected allies lose all Broken and Fatigued Conditions, and gain +1 Drilled, Fearless and Stout-hearted Talent while the spell is in effect.", 8, "Willpower yards", "AoE (Willpower Bonus yards)", "Willpower Bonus rounds",SpellLore.Aqshy),
            new(parent, "Firewall","You channel a fiery streak of Aqshy , creating a wall of flame. The Firewall is Willpower Bonus yards wide, and 1 yard deep. For every +2 SL you may extend the length of the Firewall by +Willpower Bonus yards. Anyone crossing the firewall gains 1 Ablaze condition and suffers a hit with a Damage equal to your Willpower Bonus, handled like a magical missile.", 6, "Willpower yards", "AoE (Special)", "Willpower Bonus rounds",SpellLore.Aqshy),
            new(parent, "Great Fires of U’Zhul","You hurl a great, explosive blast of Aqshy into an enemy, which erupts into a furious blaze, burning with the heat of a forge. This is a magical missile with Damage +10 that ignores Armour Points and inflicts +2 Ablaze Conditions and the Prone Condition on a target. Everyone within the Area of Effect of that target suffers a Damage +5 hit ignoring Armour Points, and must pass a Dodge Test or also gain +1 Ablaze Condition. The spell stops behaving like a magic missile as the fire continues to burn in the Area of Effect for the duration. Anyone within the Area of Effect at the start of a round suffers 1d10+6 Damage, ignoring APs, and gains +1 Ablaze Condition.", 10, "Willpower yards", "AoE (Willpower Bonus yards)", "Willpower Bonus rounds",SpellLore.Aqshy),
            new(parent, "Flaming Sword of Rhuin","You wreathe a sword in magical flames. The weapon has Damage +6 and the Impact Quality (see page 298), and anyone struck by the blade gains +1 Ablaze Condition. If wielders do not possess the Arcane Magic (Bright) Talent, and they fumble an attack with the Flaming Sword, they gain +1 Ablaze Condition.", 8, "Willpower yards", "1", "Willpower Bonus rounds",SpellLore.Aqshy),
            new(parent, "Purge","You funnel intense flame to burn away the taint and corruption in an area. Anything flammable is set alight, and any creatures in the area takes +SL Ablaze conditions. If the location contains a Corrupting Influence, such as Dhar , warpstone, or a Chaostainted object, it too will smoulder and blacken, beginning to burn. This spell may be maintained in subsequent rounds by passing a Challenging (+0) Channelling Test. The precise time needed to eliminate the Corrupting Influence will be determined by your GM. As a rough guideline, a small quantity (smaller than an acorn) of warpstone, or a minor Chaos-tainted object may require 10–Willpower Bonus Rounds (minimum of 1 Round). A larger quantity of warpstone — fist-sized — or a more potent Chaos-tainted object may require double this. A powerful Chaos Artefact may take hours, or even longer… See page 182 for detail on Corrupting Influences.", 10, "Willpower yards", "AoE (Willpower Bonus yards)", "Willpower Bonus rounds",SpellLore.Aqshy),
        };
    }

    // Lore of Ghur
    private static List<Spell> GetAllGhurSpellsLocal(Character parent)
    {
        // Ghur spells. Durations such as "Willpower minutes" use the full Willpower value rather
        // than the bonus, because no " Bonus" follows the name.
        return new List<Spell>
        {
            new(parent, "Amber Talons","Your nails grow into wickedly sharp talons of crystal amber. Unarmed attacks made using Melee (Brawling) count as magical, have a Damage equal to your Willpower Bonus, and inflict +1 Bleeding Condition whenever they cause a loss of Wounds.", 6, "You", "You", "Willpower Bonus Rounds", SpellLore.Ghur),
            new(parent, "Beast Form","You infuse your very bones and flesh with Ghur , warping your body into that of a creature. When cast, select a new form from any of the Beasts of the Reikland section of the Bestiary (see page 314). Use the standard Traits for the creature. For every + 2 SL, you may include 1 of the included Optional Creature Trait. While in Beast Form, you look like a normal version of the creature, with amber and brown colouring. You may not speak, which means you cannot cast spells, or attempt to dispel.", 5, "You", "You", "Willpower minutes",SpellLore.Ghur),
            new(parent, "Beast Master","Your breath steams and your eyes take on a shining amber sheen as Ghur suffuses you. Your gaze and words convince 1 creature possessing the Bestial trait that you are its pack master, and it will fight to the death to protect you. While subject to your mastery it will follow your instructions, instinctively understanding simple instructions. If the creature is released from the spell — through the duration running out, or the spell being dispelled — it will retain enough residual respect and fear not to attack you, unless compelled to. Your allies may not be so fortunate.", 10, "Willpower Bonus yards", "1", "Willpower Bonus days",SpellLore.Ghur),
            new(parent, "Beast Tongue","You can commune with all creatures possessing the Bestial Trait. Ghur clogs your throat, and your language comes out as snarls, hisses, and roars as befits the beasts to whom you talk. While the creatures are not compelled to answer you, or do as you bid, most will be curious enough to hear you out. You gain +20 on all Charm Animal and Animal Training Tests While this spell is active, you may only speak with beasts — you may not speak any civilised tongues, and can only communicate with your party using gestures or Language (Battle). Note, this also means you cannot cast any spells, or dispel, while Beast Tongue is active.", 3, "You", "You", "Willpower minutes",SpellLore.Ghur),
            new(parent, "Flock of Doom","You call down a murder of crows or similar local bird to assail your foes. The flock attacks everyone in the Area of Effect who does not possess the Arcane Magic (Beasts) Talent ferociously, inflicting a +7 Damage hit at the end of the Round. The flock remains in play for the duration of the spell. For your Action you may make an Average (+20) Charm Animal Test to move the flock to another target within range. While within the Area of Effect, all creatures gain +1 Blinded Condition.", 8, "Willpower yards", "AoE (Willpower Bonus yards)", "Willpower Bonus rounds",SpellLore.Ghur),
            new(parent, "Hunter’s Hide","You cloak yourself in a shimmering mantle of Ghur . While the spell lasts, gain a bonus of +20 Toughness and the Dark Vision and Fear (1) Creature Traits (see page 339), as well as the Acute Sense (Smell) Talent.", 6, "You", "You", "Willpower Bonus rounds",SpellLore.Ghur),
            new(parent, "The Amber Spear","You hurl a great spear of pure Ghur in a straight line. This is a magic missile with a Damage of +12. It strikes the first creature in its path, ignoring APs from armour made of leather and furs. If the target suffers any Wounds, also inflict +1 Bleeding Condition, after which the spear continues on its path, striking each target in the same manner, but at –1 Damage each time. If the spear fails to inflict any Wounds, its progress is stopped and the spell comes to an end. The Amber Spear only inflicts the minimum 1 Wound (see page 236) on the first target it strikes.", 8, "Willpower yards", "Special", "Instant",SpellLore.Ghur),
            new(parent, "Wyssan’s Wildform","You call on the wild power of Ghur to infuse you, surrendering to its savage delights. Gain the following Creature Traits (see page 338): Arboreal, Armour (2), Belligerent, Big, Bite (Strength Bonus +1), Fear (1), Fury, Magical, Weapon (Strength Bonus +2). While the spell is in place you are incapable of using any Language or Lore skills.", 8, "You", "You", "Willpower Bonus Rounds",SpellLore.Ghur),
        };
    }

    // Lore of Tzeentch
    private static List<Spell> GetAllTzeentchSpellsLocal(Character parent)
    {
        // Tzeentch spells, returned together with the Dhar list when Tzeentch is requested. Ranges
        // mostly use "Intelligence yards", which becomes the caster's current Intelligence
        // followed by "yards". "Strength Bonus Yards" keeps its capital unit after substitution.
        return new List<Spell>
        {
            new(parent, "Treason of Tzeentch", "You channel fine strands of traitorous mergings of the Winds of Magic directly into your target’s mind, twisting motivations, undermining desires, and fanning fires of discontent. The target can no longer use Talents, and doesn’t add Skill Advances when making Skill Tests, meaning the target only Tests against unmodified Characteristics.", 6, "Willpower yards", "1", "Willpower Bonus Rounds",SpellLore.Tzeentch),
            new(parent, "Boon of Tzeentch", "Your words, imbued with the labyrinthine prescience of the Changer of the Ways, twist your mind, granting you access to new arcane knowledge. Choose one Spell from any Lore (to ensure swift play, the GM may impose a nine second time limit). While Boon of Tzeentch is in effect, you may cast your new Spell as if you had memorised it, but may not record it in a Grimoire, Scroll, or similar. If you channel to cast the new Spell, you may use either Channelling (Dhar) or the Channelling Skill appropriate to the Lore the spell normally requires, should you possess it. If you suffer a miscast when channelling or casting this new Spell, the Boon of Tzeentch Spell quits your mind in disgust, and also erases itself from your grimoire should it have allowed itself to be recorded there.", 9, "You", "You", "Initiative Bonus days",SpellLore.Tzeentch),
            new(parent, "The Purple Hand", "This spell is a petty curse used by Purple Hand sorcerers to intimidate and cajole truculent co-conspirators. Of all the nonverbal codes used by the Purple Hand the meaning of this curse is clear: mend your ways immediately or face punishment. In order to cast the spell the sorcerer must first acquire a small amount of matter from their target: a loose hair or toenail clipping will serve. Should this item be acquired and the spell successfully cast, the palms of the target’s hands turn a deep purple. The spell’s effects last for one hour for every level of success scored by the caster while casting the spell.This spell is a petty curse used by Purple Hand sorcerers to intimidate and cajole truculent co-conspirators. Of all the nonverbal codes used by the Purple Hand the meaning of this curse is clear: mend your ways immediately or face punishment. In order to cast the spell the sorcerer must first acquire a small amount of matter from their target: a loose hair or toenail clipping will serve. Should this item be acquired and the spell successfully cast, the palms of the target’s hands turn a deep purple. The spell’s effects last for one hour for every level of success scored by the caster while casting the spell.", 3, "Intelligence yards", "1", "Varies",SpellLore.Tzeentch),
            new(parent, "Curse of Tzeentch", "Tzeentchian Lore has it that all spells ultimately derive from the God’s will, and so belong to him. Using this spell, a Tzeentch sorcerer can cause another wizard to lose the knowledge and ability to cast a spell they previously had mastery of. Should the curse of Tzeentch be successfully cast, the caster must then make an opposed Willpower Test against the target. If the caster wins, the target loses access to a randomly selected spell. The effects of the spell lasts for one day for every level of success scored by the caster during the opposed test.", 9, "Intelligence yards", "1", "Varies",SpellLore.Tzeentch),
            new(parent, "Blue Fire of Tzeentch", "Your words conjure a writhing ball of coruscating blue fire that engulfs your foes. Blue Fire of Tzeentch is a magic missile. Anyone within your Initiative Bonus yards of the target suffers a +3 Damage hit, and gains +1 Ablaze Condition. Should a Character of size small or larger be reduced to 0 Wounds by this spell, or while suffering from an Ablaze Condition from Blue Fire of Tzeentch, roll 1d10. On a roll of 9, two Blue Horrors (see page 90) claw their way out of the Character’s screaming flesh, killing them in the process.", 6, "Intelligence yards", "AoE (Initative Bonus yards)", "Instant",SpellLore.Tzeentch),
            new(parent, "Bolt of Change", "A pulsating bolt of scintillating Chaotic energy rends the air. Bolt of Change is a magic missile, and targets suffer a +7 Damage hit. Further, targets must make a Challenging (+0) Endurance Test. A target that fails gains +1 Corruption Point. On a fumble, the target immediately rolls for a Mutation, and gains the Chaos Magic (Tzeentch) Talent. A Character affected by this spell may resist a mutation by spending a point of Resolve.", 9, "Intelligence yards", "1", "Instant",SpellLore.Tzeentch),
            new(parent, "The Flickering Flames of Fickle Fate", "You conjure forth a torrent of magical fire, which spits, crackles and burns without material fuel. The fire has no physical properties and does not burn, damage, or emit heat. All living creatures and Daemons who can see the fire may choose to reroll every Test once, as if they had spent a Fortune Point, even if they passed the Test. Each time they do so, they must then pass a Challenging (+0) Endurance Test or gain +1 Corruption Point. Characters bearing the Mark of Tzeentch are immune to this Corruption. The Test to resist gaining Corruption may not be rerolled using this Spell’s effect.", 4, "Intelligence yards", "Special", "Willpower Bonus Rounds +",SpellLore.Tzeentch),
            new(parent, "Master of Fortune", "Tzeentch sorcerers often bargain with their master to provide them with insights about their potential fate. Scrying in this manner is dangerous, for Tzeentch is a capricious god, even in the case of his own favoured servants.Once the spell is cast it may not be cast again until its duration has run out. Determine the result of the Language (Magick) Test needed to cast the spell. For every positive SL the caster benefits from an a point of Fortune which they can use as normal for the duration of the spell.However, if the spell fails then for every negative level of success the caster receives a point of Corruption as they receive a dizzying array of disturbing future echoes.", 8, "You", "You", "Willpower Bonus Days",SpellLore.Tzeentch),
            new(parent, "Mindfire", "The air warps around your fingertips, forming a bolt of shimmering, hazy magical energy that can be hurled at your target. Anyone affected by Mindfire must make a Challenging (+0) Cool Test, or gain 1 Corruption Point. For every +2 SL, you may make one target gain an additional Corruption Point if the Cool Test is failed. Should a Mutation occur as a result of this Spell, the target automatically rolls on the Mental Mutation table, and gains +1 Ablaze Condition as unnatural fire spills from every orifice in their head.", 6, "Intelligence yards", "1", "Instant",SpellLore.Tzeentch),
            new(parent, "Pink Fire of Tzeentch", "Swirling bolts of pink fire arc from your outstretched fingertips, causing reality to scream in anguish. Pink Fire of Tzeentch is a magic missile. Targets affected suffer a +6 Damage hit, and gain +1 Ablaze Condition. Should a Character of size small or larger be reduced to 0 Wounds by this spell, or while suffering from an Ablaze Condition caused by Pink Fire of Tzeentch, roll a d10. On a roll of 9, a Pink Horror (see page 90) claws its way out of the target’s writhing corpse, killing the individual.", 6, "Intelligence yards", "1", "Instant",SpellLore.Tzeentch),
            new(parent, "Sense the Skein", "Your eyes glow pink and blue as you speak forbidden words of power. The scales fall from your eyes and you see, for a few fleeting moments, the interconnected fate of all things. You may choose one target you can see, and the GM must reveal the target’s Motivation, Short-Term Ambition, and Long-Term Ambition.", 3, "You", "You", "1 Round",SpellLore.Tzeentch),
            new(parent, "Transformation of Tzeentch", "At your command, bonds of aethyric fire coil from the earth, enshrouding your target in a cocoon of magical energy. Targets affected gain the Prone Condition, and are considered Helpless for the duration of the Spell. When Transformation of Tzeentch ends, the target must make a Challenging (+0) Endurance Test, opposed by your Language (Magick) Skill. If they lose, they gain +1 Corruption Point, +1 extra Point for every SL by which they lost.", 10, "Initiative Bonus Yards", "1", "Willpower Bonus Rounds",SpellLore.Tzeentch),
            new(parent, "Tzeentch’s Firestorm", "A swirling storm of purple arcane fire bursts forth, summoned by your profane cackling. Tzeentch’s Firestorm is a magic missile. Everyone within Initiative Bonus yards of the target suffers a +9 Damage hit, and gains +1 Ablaze Condition. Should a Character of size small or larger be reduced to 0 Wounds by this Spell, or while suffering from an Ablaze Condition caused by Tzeentch’s Firestorm, roll a d10. On a roll of 9, two Pink Horrors (see page 90) claw their way out of the target’s magically burning corpse, killing the poor unfortunate.", 11, "Intelligence Yards", "AoE (Initiative Bonus yards)", "Willpower Bonus Rounds",SpellLore.Tzeentch),
            new(parent, "Tzeentch’s Golden Aura", "This is one of the most straightforward and practical spells in a Tzeentch sorcerer’s arsenal. A swirling vortex of yellow fire is summoned out of the aethyr and wraps about the caster’s body, shielding them from incoming blows and missiles. Whilst the spell is in effect, the caster benefits from the Creature Trait Ward 9+.", 7, "You", "You", "Willpower Bonus Rounds",SpellLore.Tzeentch),
            new(parent, "Word of Tzeentch", "As your tongue forms the twisted sound-patterns of this blasphemous Spell, two voices seem to utter from your throat, in unholy and unnatural harmony with each other. Your words carry extra meaning for those affected by the Spell, though targets can never remember what was said. They are left with a haunting sense of foreboding, as if they have forgotten something very important about their own future. Living targets affected by the Spell must make an Opposed Intelligence Test with you. If the target loses, they gain 1 Stunned Condition, +1 additional Stunned Condition for each SL by which they lost. If they Fumble, they gain the Unconscious Condition, and +1 Corruption. Once all Conditions have been removed, targets affected must pass an Average (+20) Endurance Test, or gain +1 Corruption. Should they Fumble, they immediately gain 1 Mental Mutation, and may not take a Short-term Ambition for the next 1d10 weeks.", 7, "Strength Bonus Yards", "1", "Intelligence Bonus Rounds",SpellLore.Tzeentch),
        };
    }


    // Lore of Dhar
    private static List<Spell> GetAllDharSpellsLocal(Character parent)
    {
        // Dhar spells, reached for either Dhar or Tzeentch. Durations like "Fellowship Bonus
        // Rounds+" become, for a bonus of 3, "3 Rounds+". "SL days" has no characteristic name and
        // stays as written.
        return new List<Spell>
        {
            new(parent, "Blast of Corruption", "You channel profane magic into an explosive blast of corruption. This is a magic missile with Damage +5 that targets everyone in the Area of Effect. Everyone affected by the spell must pass a Challenging (+0) Endurance Test, or gain 1 Corruption.", 8, "Willpower yards", "AoE (Willpower Bonus yards)", "Instant",SpellLore.Dhar),
            new(parent, "Bolt of Corruption", "You channel dark magic into a damaging bolt of corrosive power. This is a magic missile with a Damage of +6. Targets affected by the spell must pass a Challenging (+0) Endurance Test, or gain 1 Corruption.", 8, "Willpower yards", "1", "Instant",SpellLore.Dhar),
            new(parent, "Daemonic Mien", "You channel the transformative power of Chaos into your own flesh, temporarily sacrificing your mortal form on the altar of your god’s will. Your body is warped, assuming aspects of a Daemon loyal to your patron god. Roll 1d10 on the table on page 84, and apply the relevant Trait for the duration of the spell. For every +2 SL you may both extend the duration and roll again on the table. Should you roll the Daemonic Trait and be reduced to 0 Wounds, your soul is sucked into the Realms of Chaos as described in the Creature Traits rules.", 8, "You", "You", "Fellowship Bonus Rounds+",SpellLore.Dhar),
            new(parent, "Foul Messenger", "You conjure forth a swarm of minor daemons shackled to your will. The form of the daemons will vary depending on your deity. The daemons will bear a short message (approximately 25 words) to your target. They travel almost instantaneously, and are invisible (and inaudible) to anyone without the Second Sight Talent even while delivering their message. Anyone with the Talent may make a Hard (–20) Perception Test to notice the swarm, and hear their message. For every +2 SLs, you may double the length of the message.", 8, "Fellowship miles", "Special", "Instant",SpellLore.Dhar),
            new(parent, "Joyous Aspect", "The caster infuses the target (perhaps themselves) with a corrupted caul of Dhar-infused Ulgu, sheathing them in an aura of concealment. While the spell is in force, the target appears without flaw, or blemish. Scars, deformities and, most crucially, mutations are undetectable, save through Divine means. While obvious deformities are hidden, the targets can appear strange, or outlandish, infused with too much life, or unnaturally alluring. Passing a Hard (–20) Perception Test reveals something is awry, though not precisely what. For Characters with the Second Sight Talent the Test is Challenging (+0), and should they succeed they will become aware that a spell is in place, but not what it hides.", 4, "Touch", "1", "Fellowship Bonus Rounds+",SpellLore.Dhar),
            new(parent, "Obsession", "You must possess a beloved or precious object belonging to the target. You weave magic infused with the raw stuff of Chaos into the object that, in turn, affects the target. They become obsessed with something: the precise nature of the obsession depends on the individual in question, and your Lore. For instance, when cast with the Lore of Nurgle, Obsession may cause a recently wounded target to become obsessed with picking at their scabs. The Lore of Slaanesh may cause an epicure or gourmand to overeat. The target must pass an Average (+20) Endurance Test every hour, or succumb to their obsession. On a failure, future tests become Challenging (+0). Subsequent failings make Tests increasingly harder, until they become Very Hard (–30). Should the target ever Fumble one of these Tests (fail while rolling a double), the target becomes completely obsessed. They can do nothing except indulge the obsession, no matter the costs or implications, for d10–Will Power Bonus hours (minimum 1 hour). At the end of the spell’s duration, in addition to any other physical, social, or financial implications, the target must pass a Challenging (+0) Endurance Test or gain +1 Corruption Point. A target may only ever be affected once by this spell once for each Lore with which it is cast. Any future attempts on the same target with this spell have no effect.", 8, "Initiative Bonus miles", "Special", "SL days",SpellLore.Dhar),
            new(parent, "Power of Chaos", "You call on the Dark Gods of Chaos to aid your efforts by tearing a small rent to the aethyr. Any spells cast within Fellowship Bonus yards of the point targeted by the spell have their CN halved. Anyone within the AoE must pass an Average (+20) Endurance Test at the end of each Round or gain +1 Corruption Point. Anyone casting a spell within the AoE makes their Test at Average (+20) Difficulty.", 4, "Willpower yards", "AoE (Fellowship Bonus yards)", "Willpower Bonus Rounds",SpellLore.Dhar),
            new(parent, "Rend Aethyr", "Your foul, profane words tear apart the fabric of reality, ripping a hole in the world, through which the servants of the Dark Gods are free to pour. A ragged portal to the aethyr appears. At the end of every Round, one Lesser Daemon crosses from the Realms of Chaos through the portal. These Daemons are not under your control, but are likely to defend you and attack your enemies, should that be your unholy master’s will. The Daemons summoned depend on your Chaos Lore: Daemonettes of Slaanesh, Plaguebearers of Nurgle, Horrors of Tzeentch, Bloodletters of Khorne, and, for Sorcerers of Chaos Undivided, Furies of Chaos. While the spell is in effect, any Daemons it summons are immune to the Unstable Condition. For every +5 SL Overcast, you may increase the rate the Daemons arrive by +1. Living creatures must pass an Average (+20) Endurance Test at the end of every Round where they can see the tear, or gain +1 Corruption. Any living creature foolish or unlucky enough to enter the rift falls into the Realms of Chaos and is immediately killed, unless a Fate point is spent. In that case, they are spat back into reality, perhaps saved by some power for an as of yet unfulfilled purpose. Should you Fumble the casting of this spell, the Daemons crossing from the Realms of Chaos belong to a rival deity, and may well be immediately hostile to their summoner!", 16, "Willpower yards", "Special", "Willpower Bonus Rounds+",SpellLore.Dhar),
            new(parent, "Slave to Darkness", "You implore your patron to take the soul of your target, replacing it with something terrible. Make an Opposed Willpower Test, which you must win by at least 2+ SL. Should you do this, the victim’s soul is sent howling into the Realms of Chaos, and the remaining body is possessed by a Daemon. Unless the target spends a Fate point, control of the Character is passed to the GM. Should you not win the Opposed Test by at least 2+ SL, you instead suffer a Major Miscast, and the spell fails. Should you Fumble the Test, you are punished by your god for your arrogance. Your soul is torn from your body, never to return unless you spend a Fate point to resist this, although your patron is unlikely to be pleased if you flagrantly reject their authority in such a fashion. Given the risks and limitations inherent in this spell, it is generally cast on victims that have been ‘prepared’ for their sacrifice; they have been bound, drugged, and/or otherwise pacified.", 8, "Touch", "1", "Special",SpellLore.Dhar),
            new(parent, "Destroy Lesser Daemon", "Your spell disrupts the Dhar holding a target Daemon together, and draws it back to you. A target with the Daemonic Creature Trait and a lower Willpower than you loses Wounds equal to your Willpower Bonus, ignoring Toughness Bonus or Armour Points. In turn, you may increase one of your Characteristic by +10 for the duration as you siphon profane energies.", 6, "Willpower yards", "1", "Willpower Bonus Rounds",SpellLore.Dhar),
            new(parent, "Detect Daemon", "Your spell homes in on the daemonic influences in the surrounding area. You automatically know if there is a manifested Daemon within range, be it summoned, bound into an artefact, possessing another, or similar.", 4, "Willpower yards", "Special", "Instant",SpellLore.Dhar),
            new(parent, "Manifest Lesser Daemon", "You channel a sickening flow of Dhar , briefly forcing a rent into the fabric of reality. A Lesser Daemon immediately manifests through the rent (see page 335 for two examples of this: a Bloodletter or a Daemonette). Perform an Opposed Channel (Dhar )/Willpower Test with the Daemon. If successful, the Daemon will respond to one command issued by you, quite literally, then vanish (assuming the command is completed before the Duration ends). If failed, the Daemon immediately attacks.", 8, "Willpower Bonus yards", "Special", "Willpower Bonus Rounds",SpellLore.Dhar),
            new(parent, "Octagram", "Daubing an octagram to the floor, and marking it with unholy symbols, you ward against all daemonic influence. Those with the Daemonic Creature Trait cannot enter or leave the octagram unless their Willpower is more than twice yours.", 10, "Touch", "AoE (maximum, Willpower Bonus yards across)", "Willpower minutes",SpellLore.Dhar),
        };
    }

    /// <summary>
    /// Generic arcane spells shared by every lore. Unlike the other lists, each entry takes its
    /// Lore from the parameter, so the same names are built again for each lore requested. Each
    /// copy's CN property is named with that lore, and a chaos lore marks every copy as Chaos.
    /// </summary>
    private static List<Spell> GetAllArcaneSpellsLoreLocal(Character parent, SpellLore lore)
    {
        // The casting numbers here run from 1 to 8, and every entry receives the same lore
        // argument. The result contains one copy of each generic spell for the single lore passed
        // in.
        return new List<Spell>
        {
            new(parent, "Aethyric Armour","You gain +1 Armour Point to all Hit Locations as you wrap yourself in a protective swathe of magic.",2,"You","You","Willpower Bonus Rounds",lore),
            new(parent, "Aethyric Arms","You create a weapon with a Damage equal to your Willpower Bonus.This may take any form, and so use any Melee Skill you may possess.The weapon counts as Magical.",2,"You","You","Willpower Bonus Rounds",lore),
            new(parent, "Arrow Shield","Any missiles containing organic matter, such as arrows with wooden shafts, are automatically destroyed if they pass within the Area of Effect, causing no damage to their target. Missiles comprising only inorganic matter, such as throwing knives or pistol shots, are unaffected.",2,"You","AoE (Willpower Bonus yards)","Willpower Bonus Rounds",lore),
            new(parent, "Blast","You channel magic into an explosive blast. This is a magic missile with Damage + 3 that targets everyone in the Area of Effect.",4,"Willpower yards","AoE (Willpower Bonus yards)","Instant",lore),
            new(parent, "Bolt","You channel magic into a damaging bolt. Bolt is a magic missile with a Damage of + 4.",4,"Willpower yards","1","Instant",lore),
            new(parent, "Breath","You immediately make a Breath attack, as if you had spent 2 Advantage to activate the Breath Creature Trait(see page 338). Breath is a magic missile with a Damage equal to your Toughness Bonus.The GM decides which type of Breath attack best suits your Arcane Magic Talent.",6,"1 yard","Special","Instant",lore),
            new(parent, "Bridge","You create a bridge of magical energy, with a maximum length and breadth of your Willpower Bonus in yards.For every + 2 SL you may increase length or breadth by your Willpower Bonus in yards.",4,"Willpower yards","AoE (see description)","Willpower Bonus Rounds",lore),
            new(parent, "Chain Attack","You channel a twisting spur of rupturing magic into your target. This is a magic missile with a Damage of + 4.If Chain Attack reduces a target to 0 Wounds, it leaps to another target within the spell’s initial range, and within Willpower Bonus yards of the previous target, inflicting the same Damage again. It may leap a maximum number of times equal to your Willpower Bonus. For every + 2 SL achieved, it may chain to an additional target.",6,"Willpower yards","Special","Instant",lore),
            new(parent, "Corrosive Blood","You infuse yourself with magic, lending your blood a fearsome potency.You gain the Corrosive Blood Creature Trait(see page 339).",4,"You","You","Willpower Bonus Rounds",lore),
            new(parent, "Dark Vision","You boost your Second Sight to assist your mundane senses. While the spell is active, gain the Dark Vision Creature Trait (see page 339).",1,"You","You","Willpower Bonus Rounds",lore),
            new(parent, "Distracting","You wreathe yourself in magic, which swirls around you, distracting your foes.While the spell is active, gain the Distracting Creature Trait(see page 339).",4,"You","You","Willpower Bonus Rounds",lore),
            new(parent, "Dome","You create a dome of magical energy overhead, blocking incoming attacks.Anyone within the Area of Effect gains the Ward(6 +) Creature Trait(see page 343) against magical or ranged attacks originating outside the dome.Those within may attack out of the dome as normal, and the dome does not impede movement.",7,"You","AoE (Willpower Bonus yards)","Willpower Bonus Rounds",lore),
            new(parent, "Drop","You channel magic into an object being held by an opponent. This could be a weapon, a rope, or someone’s hand. Unless a Challenging(+0) Dexterity Test is passed, the item is dropped. For every + 2 SL you may impose an additional –10 on the Dexterity Test.",1,"Willpower yards","1","Instant",lore),
            new(parent, "Entangle","Using magic, you entrap your target, wrapping them in whatever suits your Lore: vines, shadows, their own clothing… Your target gains one Entangled Condition with a Strength equal to your Intelligence.For every + 2 SL, you may give the target + 1 additional Entangled Condition.The spell lasts until all Entangled Conditions are removed.",3,"Willpower yards","1","Special",lore),
            new(parent, "Fearsome","Shrouding yourself in magic, you become fearsome and intimidating.Gain Fear 1.For every + 3 SL, you may increase your Fear value by one.",3,"You","You","Willpower Bonus Rounds",lore),
            new(parent, "Flight","You can fly, whether by sprouting wings, ascending on a pillar of magical light, or some other method.Gain the Flight(Agility) Creature Trait(see page 339).",8,"You","You","Willpower Bonus Rounds",lore),
            new(parent, "Magic Shield","You encase yourself in bands of protective magic. While the spell is active, add + Willpower Bonus SL to any dispel attempts you make.",4,"You","You","Willpower Bonus Rounds",lore),
            new(parent, "Move Object","Using magic, you grab hold of an non-sentient object no larger than you, moving it with the sheer force of your will, which is considered to have a Strength equal to your Willpower. You may move the object up to Willpower Bonus yards.If anyone attempts to impede the object’s movement, make a Contested Willpower / Strength Test.For every + 2 SL you may increase the distance the object is moved by Willpower Bonus yards.",4,"Willpower yards","1","1 Round",lore),
            new(parent, "Mundane Aura","You drain all the Winds of Magic from within your body and your possessions, removing any magical aura.For the duration of the spell you appear mundane to the Magical Sense Talent and similar.You effectively have no magical ability and your magical nature cannot be detected by any means.While this spell is in effect, you cannot cast any other spells.Mundane Aura is immediately dispelled if you make a Channelling Test.",4,"You","You","Willpower minutes",lore),
            new(parent, "Push","All living creatures within Willpower Bonus yards are pushed back your Willpower Bonus in yards and gain the Prone Condition.If this brings them into contact with a wall or other large obstacle, they take Damage equal to the distance travelled in yards.For every + 2 SL, you may push creatures back another Willpower Bonus in yards.",6,"You","You","Instant",lore),
            new(parent, "Teleport","Using magic, you can teleport up to your Willpower Bonus in yards.This movement allows you to traverse gaps, avoid perils and pitfalls, and ignore obstacles.For every + 2 SL you may increase the distance travelled by your Willpower Bonus in yards.",5,"You","You","Instant",lore),
            new(parent, "Terrifying","You gain the Terror (1) Creature Trait (see page 191).",7,"You","You","Willpower Bonus Rounds",lore),
            new(parent, "Ward","You wrap yourself in protective magic, gaining the Ward (9+) Creature Trait(see page 343).",5,"You","You","Willpower Bonus Rounds",lore),
        };
    }

    /// <summary>
    /// Petty spells. This is public, while the per-lore builders are private. Every entry has
    /// casting number 0 and SpellLore.Petty, so Petty is true for each one, Chaos stays false, and
    /// ToString writes the bare name.
    /// </summary>
    public static List<Spell> GetAllPettySpellsLocal(Character parent)
    {
        // The list is rebuilt on each call and bound to parent. "Toughness Bonus hours" on
        // Protection from Rain and "Initiative Bonus minutes" on Eavesdrop are converted by the
        // same two-pass replacement.
        return new List<Spell>
        {
            new(parent, "Animal Friend","You make friends with a creature that is smaller than you and possesses the Bestial Creature Trait. The animal trusts you completely and regards you as a friend.",0,"1 yard","1","1 Hour", SpellLore.Petty),
            new(parent, "Bearings","You sense the influx of the Winds of Magic from their source. You know which direction North is.",0,"You","You","Instant", SpellLore.Petty),
            new(parent, "Dazzle","The target gains 1 Blinded Condition, and gains 1 Blinded Condition at the start of each round for the duration of the spell.",0,"Touch","1","Willpower Bonus Rounds",SpellLore.Petty),
            new(parent, "Careful Step","The magic flowing through your feet ensures any organic matter you tread upon remains undamaged: twigs do not break, grass springs back to its original position, and even delicate flowers are unharmed. Those seeking to use the Track skill to pursue you through rural terrain suffer a –30 penalty to their Tests.",0,"You","You","Willpower minutes",SpellLore.Petty),
            new(parent, "Conserve","You preserve up to a day’s worth of rations. During this time they will not rot, develop mould, or go stale, although they can still be harmed by external factors, such as getting wet or being burned or poisoned.",0,"1 yard","1","Willpower Bonus days",SpellLore.Petty),
            new(parent, "Dart","You cause a small dart of magical energy to fly from your fingers. This is a magic missile with a Damage of +0.",0,"Willpower yards","1","Instant",SpellLore.Petty),
            new(parent, "Drain","You touch your targets, draining their life. This counts as a magic missile with Damage +0 that ignores Armour Points. You then Heal 1 Wound.",0,"Touch","1","Instant",SpellLore.Petty),
            new(parent, "Eavesdrop","You can hear what your targets say as if you were standing right next to them.",0,"Willpower yards","1","Initiative Bonus minutes",SpellLore.Petty),
            new(parent, "Gust","You create a brief gust of wind, strong enough to blow out a candle, cause an open door to slam, or blow a few pages to the floor.",0,"Willpower yards","Special","Instant",SpellLore.Petty),
            new(parent, "Light","You create a small light, roughly equivalent to a torch, which glows from your hand, staff or some other part of your person. While the spell is active, you may choose to increase the illumination to that of a lantern, or decrease it to that of a candle, if you pass a Average(+20) Channelling Test.",0,"You","You","Willpower minutes",SpellLore.Petty),
            new(parent, "Magic Flame","You kindle a small flame that flickers to life in the palm of your hand. It will not burn you, but will emit heat and set flammable objects alight, like a natural flame.",0,"You","You","Willpower Bonus minutes",SpellLore.Petty),
            new(parent, "Marsh Lights","You create a number of flickering magical lights up to your Intelligence Bonus. They resemble torches or hooded lanterns. Providing they remain within line of sight, for your Action you may control the lights by passing a Average(+20) Channelling Test; a success allows you to send the lights moving in any direction. They will move at walking pace in a straight line, passing through any objects(or witnesses) in their path, unless you test again to change their direction.",0,"Willpower yards","Special","Willpower minutes",SpellLore.Petty),
            new(parent, "Murmured Whisper","You cast your voice at a point within Willpower yards, regardless of line of sight. Your voice sounds from this point, and all within earshot will hear it.",0,"Willpower yards","Special","Willpower Bonus Rounds",SpellLore.Petty),
            new(parent, "Open Lock","One non-magical lock you touch opens.",0,"Touch","Special","Instant",SpellLore.Petty),
            new(parent, "Produce Small Animal","You reach into a bag, pocket, or hat, or under a rock, bush or burrow, producing a small animal of a type you would expect to find in the vicinity, such as a rabbit, dove, or rat. If there are no appropriate local animals, the spell does nothing. The temperament of the animal is not guaranteed.",0,"Touch","Special","Instant",SpellLore.Petty),
            new(parent, "Protection from Rain","You can keep yourself dry whatever the weather, unaffected by precipitation. This affects rain, hail, sleet and snow, and any similar water falling from the heavens, but not standing water.",0,"You","You","Toughness Bonus hours",SpellLore.Petty),
            new(parent, "Purify Water","You purify all water within a receptacle, such as a water flask, stein, or jug. All non-magical impurities, such as poison or contaminants are removed, leaving crisp, clear, potable water. If the vessel contained another liquid that is predominantly water – such as ale, or wine – this is also purified, turning into delicious, pure, non-alcoholic water.",0,"1 yard","Special","Instant",SpellLore.Petty),
            new(parent, "Rot","You cause a roughly fist-sized volume of organic material to immediately rot. Food stuffs perish, clothes crumble, leathers shrivel (losing 1 Armour Point on 1 hit location), and similar, as dictated by the GM.",0,"1 yard","Special","Instant",SpellLore.Petty),
            new(parent, "Sleep","You touch your opponent, sending them into a deep sleep. If the target has the Prone Condition, they gain the Unconscious Condition as they fall asleep. They remain unconscious for the duration, although loud noises or being moved or jostled will awaken them instantly. If your targets are standing or sitting when affected, they start themselves awake as they hit the ground, gaining the Prone Condition, but remaining conscious. If your targets are not resisting, and are suitably tired, they will, at the spell’s end, pass into a deep and restful sleep.",0,"Touch","1","Willpower Bonus Rounds",SpellLore.Petty),
            new(parent, "Spring","You touch the ground and water bubbles forth at the rate of 1 pint per Round, to a total of your Initiative Bonus in pints.",0,"Touch","Special","Willpower Bonus Rounds",SpellLore.Petty),
            new(parent, "Shock","Your target receives 1 Stunned Condition.",0,"Touch","1","Instant",SpellLore.Petty),
            new(parent, "Sly Hands","You teleport a small object — no bigger than your fist — from about your person into your hand.",0,"You","You","Willpower Bonus Rounds",SpellLore.Petty),
            new(parent, "Sounds","You create small noises nearby. You can create quiet, indistinct noises that sound as if they come from a specific location within range, regardless of line of sight.The noises can evoke something specific, such as footsteps, whispers or the howl of an animal, but nothing so distinct that it might convey a message. While the spell is active, you may control the sounds by passing a Average(+20) Channelling Test. A success allows you to move the sounds to another point within range, or to increase or decrease their volume.",0,"Willpower yards","Special","Willpower Bonus Rounds",SpellLore.Petty),
            new(parent, "Twitch","You cause a small object to move, slightly. Something may fall from a shelf, or a book may slam its pages shut. If the object is held, the holder must pass an Average (+20) Dexterity Test or drop the object.",0,"Willpower Bonus yards","Special","Instant",SpellLore.Petty),
            new(parent, "Warning","You channel magic into an object, noticing immediately if it has been poisoned or trapped.",0,"1 yard","Special","Instant",SpellLore.Petty),
        };
    }

    /// <summary>
    /// Turns a spell string written by ToString back into Spell objects bound to parent. A string
    /// without '(' is matched by name against everything GetAllSpellsLocal(parent) builds; that is
    /// the form petty spells are written in. Otherwise the text before the last '(' is the name,
    /// and the text inside the parentheses is parsed as a SpellLore. The result is a list because a
    /// name may match no spell, one spell, or several.
    /// </summary>
    public static List<Spell> Lookup(Character parent, string name)
    {
        // Name should be SPELLNAME(SPELLLORE)
        int index = name.LastIndexOf('(');
        // No '(' at all. "Dart" finds the petty Dart once, while a generic name like "Bolt" finds
        // one copy per SpellLores entry, each with a different Lore.
        if (index == -1)
        {
            // This path searches the unfiltered catalogue. Names that exist only in the Tzeentch
            // or Dhar lists are not among its candidates.
            return GetAllSpellsLocal(parent).FindAll(x => x.Name == name);
        }
        // LastIndexOf makes only the final opening parenthesis split the string, so a name that
        // itself contains '(' keeps it.
        string realName = name.Substring(0, index);
        // The substring skips the '(' and drops the final character, which is the ')' in
        // ToString's format. For "Bolt(Aqshy)": index 4, start 5, length 11 − 1 − 5 = 5, giving
        // "Aqshy". Enum.Parse here is case-sensitive and throws ArgumentException when the text is
        // not a SpellLore member name.
        SpellLore loreEnumName = (SpellLore)Enum.Parse(typeof(SpellLore), name.Substring(index + 1, name.Length - 1 - (index + 1)));

        // Only the name is compared within the set the lore selects. With Tzeentch, a Dhar spell
        // of that name is returned. Petty spells are also candidates, because GetAllSpellsLocal
        // always appends them.
        return GetAllSpellsLocal(parent, loreEnumName).FindAll(x => x.Name == realName);
    }


    /// <summary>
    /// XP price of memorising this spell. It depends on how many spells the parent has already
    /// memorised of the same lore and the same petty-or-not kind, divided by the parent's "WP"
    /// bonus. Integer division truncates before the multiplication, so the price climbs in steps,
    /// one step for every full bonus-sized batch of spells already known.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public int CostToAddToCharacter
    {
        get
        {
            // Chaos is checked before Petty, so a chaos spell is free whatever its kind. Its limit
            // is the Chaos Magic talent count checked in CanAddToCharacter instead of XP.
            if (Chaos)
            {
                return 0;
            }
            if (Petty)
            {
                // Petty price: memorised petty spells of the same lore, divided by the WP bonus
                // and truncated, times 50. With a bonus of 3, knowing 0 to 2 costs 0, 3 to 5 costs
                // 50, and knowing 7 costs 7 / 3 = 2, so 2 × 50 = 100.
                return Parent.MemorizedSpells.FindAll(x => x.Petty && x.Lore == Lore).Count / Parent.GetCharacteristicBonus("WP") * 50;
            }
            else
            {
                // Arcane price: memorised non-petty spells of this lore, divided by the WP bonus
                // and truncated, times 100, plus 100. With a bonus of 4 and 5 Aqshy spells known:
                // 5 / 4 = 1, so 1 × 100 + 100 = 200. The first spell of a lore costs 100. Spells
                // from other lores do not raise the price.
                return Parent.MemorizedSpells.FindAll(x => !x.Petty && x.Lore == Lore).Count / Parent.GetCharacteristicBonus("WP") * 100 + 100;
            }
        }
    }
    /// <summary>
    /// True when the parent can afford the price and the spell, identified by name and lore, is in
    /// AvailableMemorizeableSpells but not in MemorizedSpells. Chaos spells must also pass a talent
    /// limit. The property is read-only, and AddToCharacter checks it before spending anything.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public bool CanAddToCharacter
    {
        get
        {
            // Affordability is tested first for every spell. A chaos spell costs 0, so this only
            // rejects it when XpCurrent is below zero.
            if (CostToAddToCharacter > Parent.XpCurrent)
            {
                return false;
            }

            // A non-chaos spell is decided here, by availability and not already being memorised.
            if (!Chaos)
            {
                // Matches by Name and Lore rather than by reference, because the lists hold
                // separately built objects. A generic spell already memorised in one lore does not
                // block learning the same name in another lore.
                return Parent.AvailableMemorizeableSpells.Any(x => x.Name == Name && x.Lore == Lore) && !Parent.MemorizedSpells.Any(x => x.Name == Name && x.Lore == Lore);
            }

            // Chaos spells get the same availability and not-memorised test before the talent
            // limit is consulted.
            if (Parent.AvailableMemorizeableSpells.Any(x => x.Name == Name && x.Lore == Lore) &&
                !Parent.MemorizedSpells.Any(x => x.Name == Name && x.Lore == Lore))
            {
                // The talent name is "Chaos Magic(" + lore name + ")". Each taking permits one
                // memorised spell of that lore. With TimesTaken 2 and one spell of the lore known,
                // 2 > 1 gives true; once two are known it gives false. The count includes every
                // memorised spell with this Lore, petty or not.
                return (int)Parent.GetTalent("Chaos Magic(" + System.Enum.GetName(typeof(SpellLore), Lore) + ")")?.TimesTaken >
                    Parent.MemorizedSpells.Count(x => x.Lore == Lore);
            }

            // Reached only by a chaos spell that is unavailable or already memorised.
            return false;
        }
    }
    /// <summary>
    /// Checked add: it validates, charges XP, then records the spell. When CanAddToCharacter is
    /// false it does nothing and reports no reason.
    /// </summary>
    public void AddToCharacter()
    {
        if (CanAddToCharacter)
        {
            // XP is spent before the spell joins MemorizedSpells. The price is therefore computed
            // on the list without this spell, the same count CanAddToCharacter just checked.
            // Adding first would raise the count and could push the price up a step.
            Parent.SpendXP(CostToAddToCharacter);
            // The recording step is shared with unchecked adds through ForceAddToCharacter.
            ForceAddToCharacter();
        }
    }
    /// <summary>
    /// Records the spell without checking availability, duplicates or XP, and charges nothing.
    /// AddToCharacter calls it only after its own checks. Calling it twice puts the same spell into
    /// MemorizedSpells twice.
    /// </summary>
    public void ForceAddToCharacter()
    {
        // Passes the parent's Id and this spell to FirebaseHandler.AddMemorizedSpell before the
        // in-memory list is changed.
        FirebaseHandler.AddMemorizedSpell(Parent?.Id, this);
        // The in-memory list gains this same object, so later cost, availability and talent-limit
        // checks count it immediately.
        Parent.MemorizedSpells.Add(this);
    }

    /// <summary>
    /// Text form of the spell, in the format Lookup parses back into Spell objects.
    /// </summary>
    public override string ToString()
    {
        // Petty spells are written as the bare name, e.g. "Dart". Lookup resolves that through its
        // path for strings without '('.
        if (Lore == SpellLore.Petty)
        {
            return Name;
        }
        // Other spells become "Name(Lore)" with no space, e.g. "Bolt(Aqshy)". This matches
        // Lookup's split on the last '(' and its removal of the final ')'.
        return Name + "(" + System.Enum.GetName(typeof(SpellLore), Lore) + ")";
    }
}
