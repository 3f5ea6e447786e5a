/*
 * Holds a list flag plus separate views and item templates for circulars and decisions, handed in
 * by the caller, then loads the page's compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircularsAndDecisionsView : BaseView
    {
        View CircularsView, DecisionsView;
        DataTemplate CircularDataTemplate,DecisionDataTemplate;
        bool _isList;
        public CircularsAndDecisionsView(bool IsList ,View circularsView , View decisionsView , DataTemplate circularDataTemplate , DataTemplate decisionDataTemplate)
        {
            _isList = IsList;
            CircularsView = circularsView;
            DecisionsView = decisionsView;
            CircularDataTemplate = circularDataTemplate;
            DecisionDataTemplate = decisionDataTemplate;
            // Runs after every field is assigned, so the caller's views, templates and flag are
            // already set when the XAML layout loads.
            InitializeComponent();

        }
        

    }
}
