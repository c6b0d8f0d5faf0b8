/*
 * Connects the Blazor character sheet to JavaScript Firebase functions through IJSRuntime, sending
 * characters and their parts as Newtonsoft JSON. Initialize must run first, because it stores the
 * runtime that every other call uses and sets Ready. Whole characters are pushed or fetched by id.
 * The field, add and remove methods each send one change, keyed by character id plus a name, index
 * or item id. Those methods are async void, so callers cannot await them, and they return without
 * sending anything until Ready is set or when the character id is blank.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace WFRP_Character_Sheet
{
    public static class FirebaseHandler
    {
        /// <summary>
        /// Stays null until Initialize runs, so GetUid, PushCharacter and the other calls without a
        /// Ready check need Initialize to have finished first.
        /// </summary>
        private static IJSRuntime JS { get; set; }
        /// <summary>
        /// True if firebase succesfully initiated.
        /// </summary>
        public static bool Ready { get; private set; } = false;
        /// <summary>
        /// Placeholder that the field update methods replace with the JSON of the new value inside
        /// the path string: a value of 5 becomes 5, and the string Bob becomes "Bob" with its
        /// quotes. A path without the placeholder is sent unchanged, and the value is not sent at
        /// all.
        /// </summary>
        public const string ReplacedString = "<FirebaseReplace>";

        /// <summary>
        /// Hands the .NET object reference to JavaScript so that script can call back into .NET,
        /// and only then sets Ready; if the JS call throws, Ready stays false and the checked
        /// update methods keep returning early.
        /// </summary>
        public static async Task Initialize<T>(IJSRuntime jsInvoker, DotNetObjectReference<T> dotNetHelper) where T : class
        {
            JS = jsInvoker;
            await JS.InvokeVoidAsync("firebaseSetDotNetHelper", dotNetHelper);
            Ready = true;
        }
        public static async Task<string> GetUid()
        {
            return await JS.InvokeAsync<string>("firebaseGetUid");
        }

        /// <summary>
        /// Callers cannot await the logout, and unlike the update methods it has no Ready check.
        /// </summary>
        public static async void Logout()
        {
            await JS.InvokeVoidAsync("firebaseLogout");
        }

        /// <summary>
        /// Push character to cloud, returning id
        /// </summary>
        public static async Task<string> PushCharacter(Character cha)
        {
            var SerializedData = JsonConvert.SerializeObject(cha, Formatting.Indented);
            // A null Id marks a character that has not been stored yet, so the JS push returns the
            // new id. Otherwise the stored record is updated and the existing Id is returned, and
            // any value the update call yields is discarded.
            if (cha.Id is null)
            {
                return await JS.InvokeAsync<string>("firebasePushNewCharacter", SerializedData);
            }
            else
            {
                await JS.InvokeAsync<string>("firebaseUpdateCharacter", cha.Id, SerializedData);
                return cha.Id;
            }
        }

        public static async Task<string[][]> GetCharacterPreviews()
        {
            return await JS.InvokeAsync<string[][]>("firebaseGetCharacterPreviews"); // List<object[] { id, data }>
        }
        /// <summary>
        /// Fetches the stored JSON by cid alone and rebuilds a Character from it, returning null
        /// when nothing is stored or when rebuilding fails.
        /// </summary>
        public static async Task<Character?> GetUserCharacter(string uid, string cid)
        {
            var s = await JS.InvokeAsync<string>("firebaseGetCharacter", cid);
            // A null or empty reply means no character is stored under that id.
            if (string.IsNullOrEmpty(s))
            {
                Console.WriteLine(cid + " does not exist");
                return null;
            }
            // JSON that is the literal null deserializes to null, so the call on cha throws and
            // the catch returns null, as it does for any parse or setup error.
            try
            {
                Character? cha = JsonConvert.DeserializeObject<Character>(s);
                cha!.PropagateMyself();
                cha.SetupListners();
                // The id comes from cid and replaces any Id read from the JSON; it is set after
                // PropagateMyself and SetupListners have run.
                cha.Id = cid;
                return cha;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return null;
            }
        }
        public static async void UpdateField(string characterId, /// examples: "name" "characteristic/Ws/total"
        string path, object obj)
        {
            // Because of this early return, changes made before Initialize, or on a character with
            // no id yet, are never sent.
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseUpdateField", characterId, path.Replace(ReplacedString, JsonConvert.SerializeObject(obj)));
        }

        /// <summary>
        /// The skill is located by its Name together with its Specialisation rather than by an id.
        /// </summary>
        public static async void UpdateSkillField(string characterId, Skill sk, string path, object obj)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseUpdateSkillField", characterId, sk.Name, sk.Specialisation, path.Replace(ReplacedString, JsonConvert.SerializeObject(obj)));
        }

        public static async void AddSkill(string characterId, Skill skill)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseAddSkill", characterId, JsonConvert.SerializeObject(skill));
        }


        /// <summary>
        /// Talents are located by Name alone.
        /// </summary>
        public static async void UpdateTalentField(string characterId, Talent talent, string path, object obj)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseUpdateTalentField", characterId, talent.Name, path.Replace(ReplacedString, JsonConvert.SerializeObject(obj)));
        }

        internal static async void AddTalent(string characterId, Talent Talent)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseAddTalent", characterId, JsonConvert.SerializeObject(Talent));
        }

        public static async void UpdateEffect(string characterId, Effect effect)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseUpdateEffect", characterId, JsonConvert.SerializeObject(effect));
        }

        internal static async void AddEffect(string characterId, Effect effect)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseAddEffect", characterId, JsonConvert.SerializeObject(effect));
        }
        public static async void RemoveEffect(string characterId, Effect effect)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            // Removal sends only the effect Id, while UpdateEffect and AddEffect send the whole
            // serialized effect.
            await JS.InvokeVoidAsync("firebaseRemoveEffect", characterId, effect.Id);
        }
        internal static async void UpdateTrappingPosition(string characterId, Trapping item)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            // Sends only the placement values (item Id, container and index in it), not the whole
            // trapping.
            await JS.InvokeVoidAsync("firebaseUpdateTrappingPosition", characterId, item.Id, item.ContainedIn, item.IndexInContainer);
        }
        internal static async void UpdateTrappingField(string characterId, string itemId, string path, object val)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseUpdateTrappingField", characterId, itemId, path.Replace(ReplacedString, JsonConvert.SerializeObject(val)));
        }
        internal static async void AddTrapping(string characterId, Trapping item)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseAddTrapping", characterId, JsonConvert.SerializeObject(item));
        }
        internal static async void UpdateCharacteristicField(string characterId, string name, string path, object obj)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseUpdateCharacteristicField", characterId, name, path.Replace(ReplacedString, JsonConvert.SerializeObject(obj)));
        }
        internal static async void AddMemorizedSpell(string characterId, Spell spl)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseAddMemorizedSpell", characterId, JsonConvert.SerializeObject(spl));
        }
        internal static async void UpdateCareerField(string characterId, Career c, string path, object obj)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            // Careers are located by their index field, and AddCareer sends the same index
            // alongside the JSON.
            await JS.InvokeVoidAsync("firebaseUpdateCareerField", characterId, c.index, path.Replace(ReplacedString, JsonConvert.SerializeObject(obj)));
        }
        internal static async void AddCareer(string characterId, Career c)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseAddCareer", characterId, c.index, JsonConvert.SerializeObject(c));
        }


        internal static async void AddManifestedPrayers(string characterId, Prayer prayer)
        {
            if (string.IsNullOrWhiteSpace(characterId) || !Ready)
                return;
            await JS.InvokeVoidAsync("firebaseAddManifestedPrayer", characterId, JsonConvert.SerializeObject(prayer));
        }
        public static int NumOfChanges { get; set; } = 10;

    }
}
