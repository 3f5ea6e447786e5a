/*
 * Checks how Newtonsoft.Json fills two models: an attendance status code sets the present and
 * not-present flags as strings, and a schedule keeps TERM as its TERM_CODE when an empty TERM_CODE
 * follows in the JSON.
 */
using Newtonsoft.Json;
using PELDADOR.Models;
using Xunit;

namespace CytaRex.Tests
{
    public class ModelRulesTests
    {
        [Theory]
        [InlineData("PR", "True", "False")]
        [InlineData("AB", "False", "True")]
        [InlineData("", "", "")]
        public void AttendanceStatusCodeSetsPresentFlags(string code, string present, string notPresent)
        {
            var item = JsonConvert.DeserializeObject<StudentCourseAttendanceItem>(
                "{\"COURSE\":\"CS101\",\"ATTEND_STATUS_CODE\":\"" + code + "\"}");

            Assert.Equal(present, item.PresentStatus);
            Assert.Equal(notPresent, item.NotPresentStatus);
        }

        [Fact]
        public void ScheduleKeepsTermWhenAnEmptyCodeFollows()
        {
            var schedule = JsonConvert.DeserializeObject<Schedule>(
                "{\"TERM\":\"202410\",\"TERM_CODE\":\"\",\"DOCTOR_ID\":\"D1\"}");

            // TERM comes before the empty TERM_CODE in the JSON, and TERM's value must survive
            // that later empty value.
            Assert.Equal("202410", schedule.TERM_CODE);
            Assert.Equal("D1", schedule.DOCTOR_ID);
        }
    }
}
