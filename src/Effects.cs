/*
 * A list of effects that folds every matching modifier into a property value. stateID is raised by
 * AddRangeEffect and RemoveEffect only; List's own Add and Remove leave it unchanged. Removal
 * matches effects by Id, so an effect that is not in the list is skipped.
 */
namespace WFRP_Character_Sheet
{
    public class Effects : List<Effect>
    {
        /// <summary> Changes whenever the list changes, so that callers can cache on it. </summary>
        public uint stateID;

        public void AddRangeEffect(IEnumerable<Effect> effects)
        {
            AddRange(effects);
            stateID++;
        }

        public void RemoveEffect(Effects effects)
        {
            foreach (var effect in effects)
            {
                int i = FindIndex(x => x.Id == effect.Id);
                if (i >= 0) RemoveAt(i);
            }
            stateID++;
        }

        public T AddModifiers<T>(string name, T val, Character character)
        {
            // Booleans and null names come back untouched.
            if (val is bool || name == null) return val;
            var words = name.Split(' ');
            object res = val;
            foreach (var effect in this.Where(x => x.AppliesTo(words)))
            {
                object mod = effect.Evaluate != null ? effect.Evaluate.Calculate(character) : effect.Modifier;
                if (mod == null) continue;
                if (effect.Replace)
                    res = mod;
                else if (typeof(T) == typeof(string))
                    res = (string)res + (mod is string s ? s : (Convert.ToDouble(mod) >= 0 ? "+" : "") + mod);
                else if (mod is not string)
                    res = Convert.ToDouble(res) + Convert.ToDouble(mod);
            }
            // The double sum is converted back to T, for example to int for Property<int>.
            return typeof(T) == typeof(string) ? (T)(object)res?.ToString() : (T)Convert.ChangeType(res, typeof(T));
        }
    }
}
