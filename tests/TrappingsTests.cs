/*
 * Tests trappings on bare characters: dropping into containers, container capacity, equipping and
 * encumbrance, and paying for purchases. WithTrappings force-adds each named trapping in order,
 * and the tests index c.Trappings by that order.
 */
using Bunit;
using WFRP_Character_Sheet.Pages.CharacterView;
using Xunit;

namespace WFRP_Character_Sheet.Tests;

public class TrappingsTests : BunitContext
{
    private static Character WithTrappings(params string[] names)
    {
        var c = new Character("uid");
        foreach (var name in names)
            Trapping.Lookup(c, name).ForceAddToCharacter();
        return c;
    }

    [Fact]
    public void DraggingATrappingOntoAContainerPutsItInside()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        var c = WithTrappings("Sling Bag", "Book(Blank)");
        var card = Render<Trappings>(p => p.Add(x => x.character, c).Add(x => x.hc, new HoverContainer()));
        // Dragging the second item (the book) onto the first (the bag) runs the card's drag
        // handlers.
        card.FindAll("[draggable]")[1].DragStart();
        card.FindAll("[draggable]")[0].Drop();
        Assert.Equal(c.Trappings[0].Id, c.Trappings[1].ContainedIn);
        // The bag then carries one item, and the character's encumbrance counts 1.
        Assert.Equal(1, c.Trappings[0].CurrentCarry);
        Assert.Equal(1, c.Encumbrance);
    }

    [Fact]
    public void AContainerTakesNoMoreThanItCarries()
    {
        var c = WithTrappings("Pouch", "Book(Blank)", "Writing Kit", "Hand Weapon");
        var (pouch, book, kit, weapon) = (c.Trappings[0], c.Trappings[1], c.Trappings[2], c.Trappings[3]);
        c.MoveTrapping(kit, pouch);
        c.MoveTrapping(book, pouch);
        c.MoveTrapping(weapon, pouch);
        // The pouch takes the kit and the book but refuses the hand weapon, whose ContainedIn
        // stays empty.
        Assert.Equal((pouch.Id, pouch.Id, ""), (kit.ContainedIn, book.ContainedIn, weapon.ContainedIn));
        weapon.Equip();
        // After equipping, neither the weapon nor the character's total counts any encumbrance.
        Assert.Equal(0, weapon.GetEncumbrance);
        Assert.Equal(0, c.Encumbrance);
    }

    [Fact]
    public void WeaponsKeepTheirPriceAndWeightAndNeedTheMoney()
    {
        var c = new Character("uid");
        var dagger = Trapping.Lookup(c, "Dagger");
        c.Money = dagger.CopperCost - 1;
        // One copper short: AddToCharacter adds nothing and takes no money.
        dagger.AddToCharacter();
        Assert.Empty(c.Trappings);
        Assert.Equal(dagger.CopperCost - 1, c.Money);
        Assert.Equal(96, Trapping.Lookup(c, "Knife").CopperCost);
        Trapping.Lookup(c, "Military Flail").ForceAddToCharacter();
        Assert.Equal(2, c.Encumbrance);
    }
}
