namespace WFRP_Character_Sheet;

/// <summary> Something that belongs to a character. </summary>
public interface ICharacterElement
{
}

/// <summary> Something a character can gain, for its cost. </summary>
public interface IAddable
{
    int CostToAddToCharacter { get; }
    bool CanAddToCharacter { get; }
    void AddToCharacter();
}

/// <summary> Something a character can advance, for its cost. </summary>
public interface IAdvanceable
{
    int CostToAdvance { get; }
    bool CanAdvance { get; }
    void Advance();
}

/// <summary> Something a character can lose. </summary>
public interface IRemovable
{
}
