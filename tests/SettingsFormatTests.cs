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

    [Fact]
    public void SettingsTextSurvivesBase64()
    {
        string xml = "<Settings><Warning>Tampering … loses items</Warning></Settings>";
        string encoded = com.crypto.encodeStringBase64(xml);
        Assert.Equal("PFNldHRpbmdzPjxXYXJuaW5nPlRhbXBlcmluZyDigKYgbG9zZXMgaXRlbXM8L1dhcm5pbmc+PC9TZXR0aW5ncz4=", encoded);
        Assert.Equal(xml, com.crypto.decodeStringBase64(encoded));
    }
}
