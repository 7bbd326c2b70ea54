/*
 * Maps a horticultural system value to a newly constructed Produce subclass, so each call returns
 * a fresh object holding its own parameter tables.
 */
using System;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural.Data
{
    internal static class ProduceFactory
    {
        public static Produce Create(Schema.HortSystemEnum system)
        {
            switch (system)
            {
                case Schema.HortSystemEnum.Apples:
                    return new Apples();
                case Schema.HortSystemEnum.Avocados:
                    return new Avocados();
                case Schema.HortSystemEnum.Grapes:
                    return new Grapes();
                case Schema.HortSystemEnum.Kiwifruit:
                    return new KiwiFruit();
                case Schema.HortSystemEnum.Peaches:
                    return new Peaches();
                // Any enum value without a case throws NotImplementedException naming that value
                // rather than returning null.
                default:
                    throw new NotImplementedException("Horticultural System type [" + system.ToString() + "] not supported by this engine");
            }
        }
    }
}
