/*
 * Ten gods as enum members, numbered from zero in this order.
 */
namespace WFRP_Character_Sheet
{
    public enum Gods
    {
        Sigmar, Shallya, Morr, Rhya, Myrmidia, Ulric, Ranald, Verena, Manann, Taal
    }
}
