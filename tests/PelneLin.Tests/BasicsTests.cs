/*
 * Unit tests for small self-contained pieces: the caption constant, a sliding array that reads
 * lazily from an enumerator and keeps only a window of items, whitespace trimming, and index
 * settings saved to and loaded back from an XML file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelneLin;
using Xunit;

namespace PelneLin.Tests
{
	public class BasicsTests
	{
		[Fact]
		public void ScrambledConstantsDecode()
		{
			Assert.Equal("Entrian Source Search", Const.messageCaption);
		}

		[Fact]
		public void SlidingArrayKeepsOnlyItsWindow()
		{
			// The array pulls items from the enumerator only when asked and keeps just the last 10
			// read; Count stays int.MaxValue until the enumerator runs out.
			var window = new SlidingArray<int>(Enumerable.Range(0, 100).GetEnumerator(), 10);
			Assert.Equal(int.MaxValue, window.Count);
			Assert.Equal(50, window[50]);
			// Reading index 50 pulled items 0 to 50, so 48 to 50 are still inside the 10-item
			// window while 0 has dropped out and throws.
			Assert.Equal(new List<int> { 48, 49, 50 }, window.GetRange(48, 3));
			Assert.ThrowsAny<ArgumentOutOfRangeException>(() => window[0]);
			Assert.Throws<InvalidOperationException>(() => window.ToArray());
			// Reading 99 exhausts the enumerator, so Count becomes the real length of 100 and
			// index 100 lies past the end.
			Assert.Equal(99, window[99]);
			Assert.Equal(100, window.Count);
			Assert.ThrowsAny<ArgumentOutOfRangeException>(() => window[100]);

			// Three items never overflow a window of 10, so nothing is dropped and ToArray
			// succeeds here.
			var whole = new SlidingArray<string>(new[] { "a", "b", "c" }.AsEnumerable().GetEnumerator(), 10);
			Assert.Equal(new[] { "a", "b", "c" }, whole.ToArray());
		}

		[Fact]
		public void TrimNET4TrimsWhitespaceOnly()
		{
			Assert.Equal("a b", TrimNET4.Trim(" \t a b\r\n"));
			Assert.Equal("", TrimNET4.Trim(" \t\n"));
			Assert.Null(TrimNET4.Trim(null));
		}

		[Fact]
		public void IndexSettingsRoundTrip()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			var settings = new IndexSettings { forceCount = 3, inclusions = new[] { "*.cs" }, exclusions = new[] { "obj" }, ignoreGlobalExclusions = true };
			settings.save(path);
			var read = new IndexSettings();
			read.load(path);
			File.Delete(path);
			Assert.Equal(3, read.forceCount);
			Assert.Equal(new[] { "*.cs" }, read.inclusions);
			Assert.Equal(new[] { "obj" }, read.exclusions);
			Assert.True(read.ignoreGlobalExclusions);
			Assert.False(read.ignoreGlobalInclusions);

			// The file was deleted above, so this load finds nothing and leaves an empty inclusion
			// list rather than throwing.
			var missing = new IndexSettings();
			missing.load(path);
			Assert.Empty(missing.inclusions);
		}
	}
}
