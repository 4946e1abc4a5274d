/*
 * Describes one purchasable game bonus: its type, its price, the minimum level at which it may be
 * used, and a description, all fixed once the constructor has set them.
 */
using SyroLio.Domain;

namespace ShadowPuzzles.Domain.GameBonuses

{
    public  sealed class GameBonusInfo : DomainObject
    {
        public readonly GameBonusType Type;
        public readonly int Price;
        public readonly int MinLevelForUse;
        public readonly string Description;

       public GameBonusInfo (GameBonusType bonusType , int price , int minLevelForUse , string description)
        {
            Type = bonusType;
            Price = price;
            MinLevelForUse = minLevelForUse;
            Description = description;
        }
    }
}
