/*
 * Drives the clinic booking screens end to end through a PhoneDriver, checking what the app
 * renders as text against localized resource strings and seeded server data. Each test logs in,
 * opens the clinics entry from the menu, and then either reads the queue, reservation, visit and
 * dependent lists or books slots through the reservation pickers with Choose and Book. Bookings go
 * to the server started once for the "phone" collection, so a slot or double booking made here
 * stays taken for later steps. Dispose logs the user out after every test.
 */
using System;
using System.Resources;
using System.Text.RegularExpressions;
using CytaRex.Localization;
using Xunit;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class ClinicsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test gets a fresh driver
        /// whose constructor deletes the saved login under HOME.
        /// </summary>
        PhoneDriver phone = new PhoneDriver();

        public void Dispose()
        {
            // Logout runs only when the shared helper's userType is not -1.
            if (UserHelper.sharedHelper().userType != -1)
            {
                // The logout task is waited on by calling Look repeatedly, so the activity keeps
                // settling while the task runs.
                var task = XamarinApplication.s.homeViewModel.logoutUser();
                while (!task.IsCompleted) phone.Look();
            }
        }

        /// <summary>
        /// The base name is built from the given resource name inside the app assembly, so the
        /// expected strings follow the same culture the app uses.
        /// </summary>
        static string Text(string resource, string key) =>
            new ResourceManager("CytaRex.Localization." + resource, typeof(XamarinApplication).Assembly).GetString(key);

        static string Booking(string key) => Text("LocalPatientReservation", key);

        string OpenClinics(string user, string password)
        {
            phone.LogIn(user, password);
            phone.Menu();
            phone.Do(Messages.Clinics);
            return phone.Look(300);
        }

        /// <summary>
        /// The clinic, doctor and day arguments are passed to the picker lines; the returned screen
        /// lists the options as index=value, which the tests parse with regexes.
        /// </summary>
        string Choose(string clinic, string doctor, string day)
        {
            phone.Do(Text("LocalQlessView", "LBLReservation"));
            phone.Do(Booking("LBLClinicNameTitle"), clinic);
            phone.Do(Booking("LBLDoctorTitle"), doctor);
            phone.Do(Booking("LBLSelectDayTitle"), day);
            return phone.Look(300);
        }

        /// <summary>
        /// Two dialogs follow the booking; the text returned is the screen after answering the
        /// first, which is where the success or refusal message is checked, and the second is
        /// answered so no dialog is left open.
        /// </summary>
        string Book(string time, string patient)
        {
            phone.Do(Booking("LBLSelectTimeTitle"), time);
            phone.Do(Booking("LBLPatientSelTitle"), patient);
            phone.Do(Booking("BTNBook"));
            var result = phone.Answer("1");
            phone.Answer("1");
            return result;
        }

        [Fact]
        public void ClinicsPageShowsTodaysQueueWithTheWaitingNumber()
        {
            var shown = OpenClinics("1900001", "ahmad123");

            Assert.IsType<QlessView>(phone.Activity.CurrentPage);
            Assert.Contains("د. ريم العتيبي", shown);
            // Expects a line holding only 1, followed on the next line by the localized waiting
            // label.
            Assert.Matches(@"\n\s*1\n\s*" + Text("LocalQlessView", "LBLAhed"), shown);
        }

        [Fact]
        public void BookingASlotForADependentShowsInMyReservations()
        {
            OpenClinics("5001", "faisal123");
            // Picks the value of day option 1 out of the screen text, such as the date after "1=",
            // so the reservation check can name the same day.
            var day = Regex.Match(Choose("0", "0", "1"), @"1=(\d{4}-\d\d-\d\d)").Groups[1].Value;

            Assert.Contains(Booking("LBLBookedSuccess"), Book("0", "1"));
            var mine = phone.Do(Text("LocalQlessView", "LBLReservs"));
            // Time option 0 booked above must show as 08:00 on the chosen day, under the asserted
            // doctor's line.
            Assert.Matches(@"د. ياسر محمود\n\s*" + day + @"T08:00:00", mine);
        }

        [Fact]
        public void MyReservationsListTheFamilysComingReservations()
        {
            OpenClinics("1900001", "ahmad123");

            var mine = phone.Do(Text("LocalQlessView", "LBLReservs"));
            Assert.IsType<PatientQueueView>(phone.Activity.CurrentPage);
            // The expected times are computed from DateTime.Today in yyyy-MM-dd form followed by a
            // T time, so they move with the day the test runs.
            Assert.Contains(DateTime.Today.ToString("yyyy-MM-dd") + "T08:00:00", mine);
            Assert.Contains(DateTime.Today.AddDays(9).ToString("yyyy-MM-dd") + "T16:00:00", mine);
        }

        [Fact]
        public void VisitsListMyVisitHistory()
        {
            OpenClinics("1900001", "ahmad123");

            var visits = phone.Do(Text("LocalQlessView", "LBLVisits"));
            Assert.IsType<VisitsView>(phone.Activity.CurrentPage);
            Assert.Contains("صداع توتري", visits);
        }

        [Fact]
        public void DependentsListTheirVisitsAndReservations()
        {
            OpenClinics("1900001", "ahmad123");

            Assert.Contains("سلمى علي حسن الزهراني", phone.Do(Text("LocalQlessView", "LBLTabeen")));
            // The image line opens the dependent's visits; Back returns to the dependents list so
            // the queue image can be tapped next.
            Assert.Matches(@"طب الأسنان\n\s*2026-08-20", phone.Do("calendar.png"));
            Assert.IsType<PatientSubVisitView>(phone.Activity.CurrentPage);
            phone.Back();
            var queue = phone.Do("stopwatch__1_.png");
            Assert.IsType<PatientSubQueueView>(phone.Activity.CurrentPage);
            Assert.Contains(Text("LocalQless", "AlertNoAppointToday"), queue);
            Assert.Contains(DateTime.Today.AddDays(9).ToString("yyyy-MM-dd") + "T16:00:00", queue);
        }

        [Fact]
        public void ATakenSlotIsNoLongerOffered()
        {
            OpenClinics("5001", "faisal123");
            // Records the time of option 0 before booking it, for example the value after "0=".
            var first = Regex.Match(Choose("1", "0", "2"), @"0=(\d\d:\d\d:\d\d)").Groups[1].Value;
            Assert.Contains(Booking("LBLBookedSuccess"), Book("0", "1"));

            // The leading "=" makes the check hit only a picker option, not other text containing
            // the same time.
            Assert.DoesNotContain("=" + first, Choose("1", "0", "2"));
        }

        [Fact]
        public void ADoubleBookingIsRefused()
        {
            OpenClinics("1900001", "ahmad123");
            Choose("0", "1", "1");
            Assert.Contains(Booking("LBLBookedSuccess"), Book("0", "0"));

            Choose("0", "1", "1");
            // The same clinic, doctor, day, time and patient as the first booking must be refused
            // as already booked.
            Assert.Contains(Booking("LBLBookedBefore"), Book("0", "0"));
        }

        [Fact]
        public void BookingWithNothingChosenAsksForTheClinicWithNoTimeForTheTimeAndAfterANewDoctorForTheDate()
        {
            OpenClinics("1900001", "ahmad123");
            phone.Do(Text("LocalQlessView", "LBLReservation"));

            Assert.Contains(Booking("AlertNoClinic"), phone.Do(Booking("BTNBook")));
            phone.Answer("1");
            phone.Back();
            Choose("0", "0", "2");
            phone.Do(Booking("LBLPatientSelTitle"), "0");
            Assert.Contains(Booking("AlertNoTime"), phone.Do(Booking("BTNBook")));
            phone.Answer("1");

            phone.Do(Booking("LBLSelectTimeTitle"), "0");
            // Choosing doctor 2 after a time was set raises the no-clinic-today dialog; after
            // answering it, booking reports that no date is chosen.
            Assert.Contains(Booking("LBLNoClinicToday"), phone.Do(Booking("LBLDoctorTitle"), "2"));
            phone.Answer("1");
            Assert.Contains(Booking("AlertNoDate"), phone.Do(Booking("BTNBook")));
            phone.Answer("1");
        }

        [Fact]
        public void AUserWithNoMedicalFileIsToldSo()
        {
            var shown = OpenClinics("1900002", "sara123");

            Assert.Contains(Text("LocalQlessView", "LBLNoFile"), shown);
            // The reservation entry must be absent, not only the warning present.
            Assert.DoesNotContain(Text("LocalQlessView", "LBLReservation"), shown);
        }
    }
}
