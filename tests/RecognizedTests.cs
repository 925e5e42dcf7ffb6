/*
 * Walks a fresh fingerprint through the windowless check: first unknown, then approved without
 * caching, then approved and cached, checking the verdict after each step.
 */
using PkiCache;
using PkiCache.Core;
using System;
using Xunit;

public class RecognizedTests {
  [Fact]
  public void ServiceRemembersOnlyCachedApprovals() {
    // A random fingerprint keeps entries left in the persistent cache file by earlier runs from
    // matching.
    string fingerprint = Guid.NewGuid().ToString();
    string answer = "";
    Action recognized = () => PKI_Fingerprint.Recognized(fingerprint, "::1", (approved, message) => answer = approved + message);
    recognized();
    Assert.Matches("(?s)^False.*running as a service", answer);
    new PkiService().ProcessFingerprint(fingerprint, "::1", true, false, new PkiParentProcessDetails("", ""));
    recognized();
    Assert.StartsWith("False", answer);
    new PkiService().ProcessFingerprint(fingerprint, "::1", true, true, new PkiParentProcessDetails("", ""));
    recognized();
    Assert.Matches("^True.*previously authenticated", answer);
    // Cache entries are tied to the address, so another address stays unapproved.
    Assert.False(new PkiService().IsApprovedFingerprint(fingerprint, "::2"));
  }
}
