using System;
using qualelia.HD.Common.Status;
using qualelia.HD.Status;
using Xunit;

namespace qualelia.Tests
{
    public class EmailTabTests
    {
        [Fact]
        public void MessageRowShowsTriggerForEmptySubjectAndNoDateWhenNeverSent()
        {
            var sent = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc);
            var never = new HdMailMessageInfoViewModel(new HdMessageInfo { TriggerTag = "StoreFull" }, null);
            var done = new HdMailMessageInfoViewModel(new HdMessageInfo { Subject = "Disk", TriggerTag = "StoreFull", LastSent = sent }, null);

            Assert.Equal("StoreFull", never.Subject);
            Assert.Equal(string.Empty, never.LastSent);
            Assert.Equal("Disk", done.Subject);
            Assert.Equal(sent.ToLocalTime().ToString(), done.LastSent);
        }
    }
}
