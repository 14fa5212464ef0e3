/*
 * Checks that Authors, assigned from an Author array, joins the full names with commas and skips
 * null entries, and that an empty Authors gives an empty string.
 */
using Ixririo.EvleVo.Model;
using Xunit;

namespace EvleVo.Tests
{
    public class ModelTests
    {
        [Fact]
        public void AuthorsJoinFullNamesWithCommasAndSkipNulls()
        {
            Authors authors = new Author[] { new Author { FullName = "张三" }, null, new Author { FullName = "Smith J" } };
            Assert.Equal("张三,Smith J", authors.ToString());
            Assert.Equal("", new Authors().ToString());
        }
    }
}
