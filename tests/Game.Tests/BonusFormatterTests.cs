/*
 * Checks that the bonus messages survive a MessagePack round trip, with formatters taken from the
 * generated resolver first and from the standard resolver otherwise. Each value is serialized, the
 * JSON form of its bytes is searched for one expected key, and the bytes are read back so single
 * fields can be compared.
 */
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Xunit;

/// <summary>The generated formatters of the bonus messages, ahead of MessagePack's own resolvers.</summary>
public class BonusFormatterTests
{
    /// <summary>
    /// Resolver used for both writing and reading, so the two directions pick the same formatters.
    /// </summary>
    class Resolver : IFormatterResolver
    {
        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            // When the generated resolver gives null for T, the standard resolver supplies the
            // formatter instead.
            return GeneratedResolver.Instance.GetFormatter<T>() ?? StandardResolver.Instance.GetFormatter<T>();
        }
    }

    static T RoundTrip<T>(T value, string wireKey)
    {
        byte[] bytes = MessagePackSerializer.Serialize(value, new Resolver());
        // The key is searched for in quotes, so it must appear as a string key in the JSON text of
        // the written bytes.
        Assert.Contains("\"" + wireKey + "\"", MessagePackSerializer.ToJson(bytes));
        return MessagePackSerializer.Deserialize<T>(bytes, new Resolver());
    }

    [Fact]
    public void BonusMessagesRoundTrip()
    {
        var daily = RoundTrip(new DailyBonusNetData
        {
            cmd = "bonus", is_checked = 1, continue_sign_amount = 3, next_checkin_time = 1700000000, today_count = 2,
            interval = 1.5f, countdown = new[] { 5, 6 }, reward_data = new List<List<RewardBonus>> { new List<RewardBonus> { new RewardBonus() } },
        }, "continue_sign_amount");
        Assert.Equal("bonus", daily.cmd);
        Assert.Equal(3, daily.continue_sign_amount);
        Assert.Equal(1.5f, daily.interval);
        Assert.Equal(new[] { 5, 6 }, daily.countdown);
        Assert.Single(daily.reward_data[0]);

        // The JSON must hold a drop_id key, although the object sets only id and user_id.
        Assert.Equal(7, RoundTrip(new RewardBonusRequest { id = 7, user_id = 9 }, "drop_id").id);

        var response = RoundTrip(new RewardBonusResponse
        {
            Code = 200, drop_id = 7, reward_data = new List<RewardBonus>(),
            drop_countdown = new List<RewardBonusResponse.RewardState> { new RewardBonusResponse.RewardState { drop_id = 7, reward_image = 2, timer = 30 } },
        }, "reward_image");
        Assert.Equal(200, response.Code);
        Assert.Equal(30, response.drop_countdown[0].timer);

        var gift = RoundTrip(new GiftBonusNetData.GiftInfo { CanTrade = true, id = 4, name = "box", isNew = true, unique_id = "u4", trade_state = 1 }, "CanTrade");
        Assert.Equal("box", gift.name);
        Assert.True(gift.isNew);
        Assert.Equal("u4", gift.unique_id);
        // CanTrade is set true and its key is on the wire, yet the test expects it to read back as
        // false.
        Assert.False(gift.CanTrade);
    }
}
