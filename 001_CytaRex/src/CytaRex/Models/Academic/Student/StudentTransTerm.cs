/*
 * One transcript term: its code and display text, plus an untyped message field.
 */
namespace CytaRex.Models.Academic.Student
{
  public class StudentTransTerm
  {
    public object MSG { get; set; }
        public string TERM_CODE { get; set; }
        public string TERM_TEXT { get; set; }
    }
}
