using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using static WFRP_Character_Sheet.Utility;

namespace WFRP_Character_Sheet
{
    public partial class Career
    {
        [JsonIgnore]
        private static Dictionary<string, Career> CareerDictonary
        {
            get
            {
                // The list is read once, on first access.
                if (_CareerDictonary == null)
                {
                    _CareerDictonary = new Dictionary<string, Career>();

                    ///<summary>
                    ///<para>Essentially, we are creating a dictonary of all the careers.</para>
                    ///<para>MainName is the key, and the value is a career.</para>
                    ///</summary>
                    ///
                    
                    foreach (var c in GetAllCareerLocal(null))
                    {
                        // Indexer assignment rather than Add, so a duplicate MainName does not
                        // throw; the last one read wins.
                        _CareerDictonary[c.MainName] = c;
                    }
                }

                return _CareerDictonary;
            }
        }
        
        public static Career Lookup(Character parent, string mainName)
        {
            //copy career from dictonary
            Career copy(Career s)
            {
                var json = JsonConvert.SerializeObject(s);
                return JsonConvert.DeserializeObject<Career>(json);
            }

            // A JSON round-trip gives each caller its own Career, so changes and the parent never
            // reach the cached entry. An unknown mainName throws KeyNotFoundException.
            var c = copy(CareerDictonary[mainName]);

            /// <summary> We need to add the parents to self, so that we can access the levels.</summary>
            c.AddParent(parent);
            return c; 
        }
    }
}
