using Xunit;

// The settings file's format: base64 text and an Adler-32 checksum of the decoded text.
public class SettingsFormatTests
{
    [Fact]
    public void ChecksumIsAdler32()
    {
        Assert.Equal(0x11E60398u, com.crypto.generateAdler32Checksum("Wikipedia"));
        Assert.Equal(1u, com.crypto.generateAdler32Checksum(""));
    }
}
