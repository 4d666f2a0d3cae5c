/*
 * Checks that VideoPageList cuts paths into 1-based pages of six. Thirteen paths make 3 pages:
 * page 2 holds indices 6 to 11, and the last holds index 12 padded with the string "Null". No
 * paths make zero pages.
 */
using Xunit;

public class VideoPageListTests {
	[Fact]
	public void PagesHoldSixPathsAndPadTheLastWithNull() {
		string[] paths = new string[13];
		for (int i = 0; i < 13; i++) paths[i] = "/v/" + i + ".mp4";
		ElrevanVideoControl.VideoPageList list = new ElrevanVideoControl.VideoPageList(paths);

		Assert.Equal(3, list.totalpage);
		Assert.Equal(new[] { "/v/6.mp4", "/v/7.mp4", "/v/8.mp4", "/v/9.mp4", "/v/10.mp4", "/v/11.mp4" }, list.getlist(2));
		Assert.Equal(new[] { "/v/12.mp4", "Null", "Null", "Null", "Null", "Null" }, list.getlist(3));
		Assert.Equal(0, new ElrevanVideoControl.VideoPageList(new string[0]).totalpage);
	}
}
