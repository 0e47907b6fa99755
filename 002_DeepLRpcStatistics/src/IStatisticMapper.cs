/*
 * Maps a typed Statistic onto the outgoing WindowsStatistic. The generic interface implements the
 * non-generic members itself: it reports TStatistic as the type and casts before calling its own
 * typed Apply.
 */
using DeepL.Models.Statistics;
using DeepL.Models.TranslationHistory;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics {
    public interface IStatisticMapper {
        Type GetStatisticType() => typeof( Statistic );

        void Apply( Statistic statisticToMap, WindowsStatistic statisticToSend );
    }

    public interface IStatisticMapper< in TStatistic > : IStatisticMapper
        where TStatistic : Statistic {
        /// <summary>
        /// Throws InvalidCastException if a statistic of another type reaches this mapper.
        /// </summary>
        void IStatisticMapper.Apply( Statistic statisticToMap, WindowsStatistic statisticToSend ) {
            Apply( (TStatistic) statisticToMap, statisticToSend );
        }

        Type IStatisticMapper.GetStatisticType() => typeof( TStatistic );

        void Apply( TStatistic statisticToMap, WindowsStatistic statisticToSend );
    }
}
