using draterex.infra.services.api;
using draterex.infra.services.api.models;
using draterex.utils.serialization;
using Xunit;

namespace draterex.tests.foundation
{
    /// <summary>
    /// Reading server answers and the stored profile: bad or empty text gives null, which the
    /// API clients turn into their "invalid response" errors.
    /// </summary>
    public class JsonUtilsTests
    {
        [Fact]
        public void ServerAnswerRoundTrip()
        {
            var sent = new ApiResponse<Credentials> { Data = new Credentials("a@b.c", "pw") };
            var json = JsonUtils.SerializeToJson(sent, true);

            var read = json.DeserializeJsonString<ApiResponse<Credentials>>();

            Assert.Equal("a@b.c", read.Data.UserName);
            Assert.Null(read.Error);
            Assert.Equal("boom", JsonUtils.DeserializeJsonString<ApiResponse<Credentials>>("{\"error\":\"boom\"}").Error);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("  ")]
        [InlineData("<html>502 Bad Gateway</html>")]
        public void UnreadableAnswerGivesNull(string body)
        {
            Assert.Null(body.DeserializeJsonString<ApiResponse<Credentials>>());
        }
    }
}
