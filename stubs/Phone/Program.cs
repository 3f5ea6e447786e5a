// Stand-in for the phone: starts MainActivity, shows the current page as text with numbered actions and reads the user's commands from stdin.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using CytaRex.Droid;
using Firebase.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

static class Program
{
    const string Help = "commands: N (tap) | N text (type or pick) | menu | back | look | wait [ms] | pause | resume | net on|off | push text | hubpush title|text | notif [N] | quit";

    static void Main()
    {
        var activity = new MainActivity();
        activity.Create();
        var token = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cytarex", "firebase_token");
        // The token is a random hex string made on first run and passed to OnNewToken directly.
        // Firebase issues tokens from its servers and calls OnNewToken itself.
        if (!File.Exists(token)) { File.WriteAllText(token, Guid.NewGuid().ToString("N")); new FirebaseService().OnNewToken(File.ReadAllText(token)); }
        Console.WriteLine(Help);
        while (true)
        {
            activity = (MainActivity)Android.App.Activity.Current;
            activity.Settle();
            var screen = new Screen();
            Console.Write(activity.Dialogs.Count > 0 ? screen.Dialog(activity.Dialogs.Peek()) : screen.Page(activity.CurrentPage));
            Console.Write("> ");
            var line = Console.ReadLine()?.Trim();
            if (Console.IsInputRedirected) Console.WriteLine(line);
            if (line == null || line == "quit") break;
            var parts = line.Split(' ', 2);
            var arg = parts.Length > 1 ? parts[1] : null;
            try
            {
                if (line == "look" || line == "") continue;
                else if (parts[0] == "wait") activity.Settle(int.Parse(arg ?? "1000"));
                else if (parts[0] == "push") new FirebaseService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string> { ["message"] = arg }, arg));
                else if (parts[0] == "hubpush") WindowsAzure.Messaging.NotificationHubs.NotificationHub.Listener.OnPushNotificationReceived(Android.App.Application.Context, new Push(arg.Split('|', 2)));
                else if (parts[0] == "notif") Notifications(arg);
                else if (line == "pause") activity.Pause();
                else if (line == "resume") activity.Resume();
                else if (line == "net on" || line == "net off") Plugin.Connectivity.CrossConnectivity.Current.SetConnected(arg == "on");
                else if (activity.Dialogs.Count > 0) Screen.Answer(activity.Dialogs.Dequeue(), line);
                else if (line == "back") activity.OnBackPressed();
                else if (line == "menu" && Application.Current.MainPage is FlyoutPage flyout) flyout.IsPresented = true;
                else if (int.TryParse(parts[0], out var n) && n >= 1 && n <= screen.Actions.Count) screen.Actions[n - 1](arg);
                else Console.WriteLine("?? " + Help);
            }
            catch (Exception e) { Console.WriteLine($"!! {e.GetType().Name}: {e.Message}"); }
        }
        // Quitting runs only the pause step, while Android would go on to stop and destroy the
        // activity.
        activity.Pause();
        activity.Settle();
    }

    static void Notifications(string tap)
    {
        var shown = Android.App.NotificationManager.FromContext(Android.App.Application.Context).GetActiveNotifications();
        if (tap != null) shown[int.Parse(tap) - 1].ContentIntent?.Send();
        else foreach (var (n, i) in shown.Select((n, i) => (n, i))) Console.WriteLine($"[{i + 1}] {n.Title}: {n.Text}");
    }

    record Push(string[] Parts) : WindowsAzure.Messaging.NotificationHubs.INotificationMessage
    {
        public string Title => Parts[0];
        public string Body => Parts[^1];
    }
}

public class Screen
{
    public readonly List<Action<string>> Actions = new List<Action<string>>();
    static readonly ConditionalWeakTable<object, View> itemViews = new ConditionalWeakTable<object, View>();
    readonly StringBuilder text = new StringBuilder();

    int Act(Action<string> action) { Actions.Add(action); return Actions.Count; }
    int Act(VisualElement v, Action<string> action) => Act(t => { if (v.IsEnabled) action(t); else Console.WriteLine("?? disabled"); });
    static string Off(VisualElement v) => v.IsEnabled ? "" : " (disabled)";
    void Line(int depth, string s) => text.Append(' ', depth * 2).AppendLine(s);
    static string Flat(string s) => s?.Replace("\r", "").Replace("\n", " / ");

    public string Page(Page page)
    {
        Line(0, $"=== {page.Title ?? page.GetType().Name} ===");
        foreach (var item in page.ToolbarItems.Concat((page.Parent as TabbedPage)?.ToolbarItems ?? Enumerable.Empty<ToolbarItem>()))
            Line(0, $"[{Act(_ => ((IMenuItemController)item).Activate())}] toolbar: {item.Text}{(item.IconImageSource is FileImageSource icon ? " (" + icon.File + ")" : "")}");
        if (page.Parent is TabbedPage tabs)
            foreach (var tab in tabs.Children)
                Line(0, $"[{Act(_ => tabs.CurrentPage = tab)}] tab: {tab.Title}{(tab == tabs.CurrentPage ? " *" : "")}");
        if (page is ContentPage content) Walk(content.Content, 1);
        if (page.IsBusy) Line(1, "(busy...)");
        return text.ToString();
    }

    public string Dialog(object dialog)
    {
        switch (dialog)
        {
            case AlertArguments a:
                Line(0, $"=== ALERT: {a.Title} ===");
                Line(0, Flat(a.Message));
                Line(0, a.Accept != null ? $"[1] {a.Accept}  [2] {a.Cancel}" : $"[1] {a.Cancel}");
                break;
            case ActionSheetArguments s:
                Line(0, $"=== CHOOSE: {s.Title} ===");
                foreach (var (option, i) in Options(s).Select((o, i) => (o, i))) Line(0, $"[{i + 1}] {option}");
                break;
            case PromptArguments p:
                Line(0, $"=== PROMPT: {p.Title} ===");
                Line(0, $"{Flat(p.Message)} (type the text for {p.Accept}, or 'cancel')");
                break;
        }
        return text.ToString();
    }

    public static void Answer(object dialog, string line)
    {
        switch (dialog)
        {
            case AlertArguments a: a.SetResult(a.Accept != null && line == "1"); break;
            case ActionSheetArguments s:
                var options = Options(s);
                s.SetResult(int.TryParse(line, out var i) && i >= 1 && i <= options.Count ? options[i - 1] : s.Cancel);
                break;
            case PromptArguments p: p.SetResult(line == "cancel" ? null : line); break;
        }
    }

    static List<string> Options(ActionSheetArguments s) => s.Buttons.Concat(new[] { s.Destruction, s.Cancel }).Where(o => o != null).ToList();

    void Walk(Element e, int d)
    {
        if (e == null || e is VisualElement { IsVisible: false }) return;
        var tap = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
        if (tap != null && !(e is Label)) Line(d++, $"[{Act(_ => tap.SendTapped((View)e))}] (tap{((e as Image ?? (e as Layout<View>)?.Children.OfType<Image>().FirstOrDefault())?.Source is FileImageSource file ? " image " + file.File : "")})");
        switch (e)
        {
            case Label l:
                var s = Flat(l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(span => span.Text)) : l.Text);
                if (tap != null) Line(d, $"[{Act(_ => tap.SendTapped(l))}] link: {s}");
                else if (!string.IsNullOrWhiteSpace(s)) Line(d, s);
                if (l is CytaRex.CustomViews.AutoDetectedLabel)
                    foreach (var url in System.Text.RegularExpressions.Regex.Matches(l.Text ?? "", @"https?://\S+").Select(m => m.Value))
                        Line(d, $"[{Act(_ => Device.OpenUri(new Uri(url)))}] open: {url}");
                break;
            case Entry en:
                Line(d, $"[{Act(en, t => { en.Text = t; en.SendCompleted(); })}] entry ({en.Placeholder}): {(en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text)}{Off(en)}");
                break;
            case Editor ed: Line(d, $"[{Act(ed, t => ed.Text = t)}] editor ({ed.Placeholder}): {Flat(ed.Text)}{Off(ed)}"); break;
            case SearchBar sb: Line(d, $"[{Act(sb, t => { sb.Text = t; ((ISearchBarController)sb).OnSearchButtonPressed(); })}] search ({sb.Placeholder}): {sb.Text}{Off(sb)}"); break;
            case Button b: Line(d, $"[{Act(_ => ((IButtonController)b).SendClicked())}] button: {Flat(b.Text)}{(b.IsEnabled ? "" : " (disabled)")}"); break;
            case Image img when img.GetType().GetProperty("BarcodeValue")?.GetValue(img) is string code: Line(d, $"(barcode {code})"); break;
            case ImageButton ib: Line(d, $"[{Act(_ => ((IButtonController)ib).SendClicked())}] image button"); break;
            case Switch sw: Line(d, $"[{Act(sw, _ => sw.IsToggled = !sw.IsToggled)}] switch: {(sw.IsToggled ? "on" : "off")}{Off(sw)}"); break;
            case CheckBox cb: Line(d, $"[{Act(cb, _ => cb.IsChecked = !cb.IsChecked)}] checkbox: {(cb.IsChecked ? "[x]" : "[ ]")}{Off(cb)}"); break;
            case Picker p:
                Line(d, $"[{Act(p, t => { Focus(p, true); p.SelectedIndex = int.Parse(t); Focus(p, false); })}] picker ({p.Title}): {(p.SelectedIndex >= 0 ? p.Items[p.SelectedIndex] : "-")}{Off(p)}  options: {string.Join(" | ", p.Items.Select((x, i) => $"{i}={x}"))}");
                break;
            case TimePicker tp: Line(d, $"[{Act(tp, t => tp.Time = TimeSpan.Parse(t))}] time: {tp.Time:hh\\:mm}{Off(tp)}"); break;
            case DatePicker dp: Line(d, $"[{Act(dp, t => dp.Date = DateTime.Parse(t))}] date: {dp.Date:yyyy-MM-dd}{Off(dp)}"); break;
            case ActivityIndicator ai: if (ai.IsRunning) Line(d, "(busy...)"); break;
            case ListView lv:
                var cells = (ITemplatedItemsList<Cell>)lv.TemplatedItems;
                if (!lv.IsGroupingEnabled) Cells(lv, cells, -1, d);
                else
                    for (var g = 0; g < cells.Count; g++)
                    {
                        var group = cells.GetGroup(g);
                        Line(d, "# " + ((group.HeaderContent as TextCell)?.Text ?? group.Name));
                        Cells(lv, group, g, d + 1);
                    }
                break;
            case ItemsView iv:
                var items = iv.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                if (items.Count == 0 && iv.EmptyView is View empty) Walk(empty, d);
                else if (items.Count == 0 && iv.EmptyView != null) Line(d, iv.EmptyView.ToString());
                foreach (var item in items)
                    if ((iv as GroupableItemsView)?.IsGrouped == true)
                    {
                        Walk(ItemView(iv, item, ((GroupableItemsView)iv).GroupHeaderTemplate), d);
                        foreach (var child in (IEnumerable)item) Item(iv, child, d + 1);
                    }
                    else Item(iv, item, d);
                break;
            default:
                foreach (var child in ((IElementController)e).LogicalChildren) Walk(child, d);
                break;
        }
    }

    static void Focus(VisualElement v, bool focused) => ((IElementController)v).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);

    void Cells(ListView lv, ITemplatedItemsList<Cell> cells, int group, int d)
    {
        for (var i = 0; i < cells.Count; i++)
        {
            var cell = cells[i];
            var index = i;
            var n = Act(_ => { if (group < 0) lv.NotifyRowTapped(index, cell); else lv.NotifyRowTapped(group, index, cell); });
            if (cell is TextCell tc) Line(d, $"[{n}] {Flat(tc.Text)}{(string.IsNullOrEmpty(tc.Detail) ? "" : " -- " + Flat(tc.Detail))}");
            else { Line(d, $"[{n}] row:"); if (cell is ViewCell vc) Walk(vc.View, d + 1); }
            foreach (var item in cell.ContextActions) Line(d + 1, $"[{Act(_ => ((IMenuItemController)item).Activate())}] hold: {item.Text}");
        }
    }

    void Item(ItemsView iv, object item, int d)
    {
        if (iv is SelectableItemsView sel && sel.SelectionMode != SelectionMode.None)
            Line(d++, $"[{Act(_ => sel.SelectedItem = item)}] item{(Equals(sel.SelectedItem, item) ? " *" : "")}:");
        Walk(ItemView(iv, item), d);
    }

    static View ItemView(ItemsView iv, object item, DataTemplate header = null)
    {
        if (item == null) return null;
        if (header == null && itemViews.TryGetValue(item, out var cached) && cached.Parent == iv) return cached;
        var template = header ?? (iv.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, iv) : iv.ItemTemplate);
        var content = template?.CreateContent();
        var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item.ToString() };
        view.BindingContext = item;
        view.Parent = iv;
        if (header == null) itemViews.AddOrUpdate(item, view);
        return view;
    }
}
