/*
 * Pairs a procedure identifier with its title, both defaulting to empty strings so neither is null
 * after construction.
 */
namespace PELDADOR.Models
{
    public class ETransProcedure
    {
        public string Procedure_ID { get; set; }
        public string Procedure_Title { get; set; }
        public ETransProcedure()
        {
            Procedure_ID = Procedure_Title = "";

        }
    }

}
