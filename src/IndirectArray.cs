namespace WFRP_Character_Sheet
{
    /// <summary>
    /// A list filled from arrays in collection initialisers ({ new string[] { "Savvy" }, new string[] { "Suave" } }).
    /// </summary>
    public class IndirectArray<T> : List<T>
    {
        public void Add(T[] items)
        {
            AddRange(items);
        }
    }
}
