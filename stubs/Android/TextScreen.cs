// Stands in for the phone's screen and finger (the Android renderers and touch input): the shown
// Xamarin.Forms page is printed as text whenever it changes, and typed lines act on it
// (tap, type, back, answer, show, quit). Dialogs (DisplayAlert/ActionSheet/Prompt and the
// stand-ins' questions) are shown below the page and answered with `answer`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class TextScreen
    {
        sealed class Act { public string Label; public Action Tap; public Action<string> Type; }
        sealed class Dialog { public string Text; public Func<string, bool> Answer; }

        static readonly BindablePropertyKey IsFocusedKey = (BindablePropertyKey)typeof(VisualElement)
            .GetField("IsFocusedPropertyKey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
        readonly object _outGate = new object();
        readonly StringBuilder _transcript = new StringBuilder();
        readonly List<Dialog> _dialogs = new List<Dialog>();
        readonly ConditionalWeakTable<Element, Dictionary<object, Element>> _itemViews = new ConditionalWeakTable<Element, Dictionary<object, Element>>();
        List<Act> _acts = new List<Act>();
        StringBuilder _sb;
        HashSet<Element> _seen;
        Application _shownApp;
        // The application on screen: the current one (a test may make a new one), else the one loaded.
        Application CurrentApp => Application.Current ?? _shownApp;
        global::Android.App.Activity _activity;
        Page _shownRoot, _shownLeaf;

        public static TextScreen Current { get; private set; }
        /// <summary>Where the screen is printed (stdout by default; null prints nothing).</summary>
        public TextWriter Out { get; set; } = Console.Out;
        /// <summary>The screen as last painted: the shown page and any open dialogs.</summary>
        public string Text { get; private set; } = "";
        /// <summary>Everything printed so far (screens, commands, notices).</summary>
        public string Transcript { get { lock (_outGate) return _transcript.ToString(); } }
        public bool QuitRequested { get; private set; }
        public int OpenDialogs => _dialogs.Count;

        public static TextScreen Start()
        {
            var loop = MainLoop.Start();
            lock (typeof(TextScreen))
            {
                if (Current != null) return Current;
                var screen = new TextScreen();
                loop.Idle += screen.Repaint;
                // Xamarin.Forms on Android shows an alert as a native dialog; here it becomes text
                // below the page, answered by typing a button's text, matched without regard to
                // case. Any other answer is refused and the dialog stays open.
                MessagingCenter.Subscribe<Page, AlertArguments>(screen, Page.AlertSignalName, (p, a) => screen.Open(
                    $"! {a.Title}\n  {a.Message}\n  answer: {string.Join(" / ", new[] { a.Accept, a.Cancel }.Where(s => s != null))}",
                    t => Match(t, a.Accept) ? Done(() => a.SetResult(true)) : Match(t, a.Cancel) || t == "" ? Done(() => a.SetResult(false)) : false));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(screen, Page.ActionSheetSignalName, (p, a) =>
                {
                    // Options are listed as the page's buttons, then the destructive one, then
                    // cancel, with null entries dropped, so the number typed follows this order.
                    var options = (a.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { a.Destruction, a.Cancel }).Where(s => s != null).ToList();
                    screen.Open($"? {a.Title}\n" + string.Join("\n", options.Select((o, i) => $"  {i + 1}. {o}")), t =>
                    {
                        var pick = int.TryParse(t, out var n) && n >= 1 && n <= options.Count ? options[n - 1] : options.FirstOrDefault(o => Match(t, o));
                        // An empty answer resolves with a.Cancel, which is null when the sheet has
                        // no cancel button.
                        return pick != null ? Done(() => a.SetResult(pick)) : t == "" && Done(() => a.SetResult(a.Cancel));
                    });
                });
                MessagingCenter.Subscribe<Page, PromptArguments>(screen, Page.PromptSignalName, (p, a) => screen.Open(
                    $"? {a.Title}\n  {a.Message}\n  (answer <text>; an empty answer is {a.Cancel ?? "cancel"})", t => Done(() => a.SetResult(t == "" ? null : t))));
                return Current = screen;
            }
        }

        // An HTML page as its text: head and scripts dropped, tags as spaces, entities decoded.
        static string HtmlText(string html) => System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(
            html ?? "", "<(head|script|style)\\b[^>]*>.*?</\\1>|<[^>]*>", " ", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase), @"\s+", " ").Trim());
        static bool Match(string answer, string option) => option != null && string.Equals(answer.Trim(), option.Trim(), StringComparison.OrdinalIgnoreCase);
        static bool Done(Action a) { a(); return true; }

        /// <summary>Asks the user a question; the next `answer` line is the result ("" for an empty answer).</summary>
        public Task<string> AskAsync(string question)
        {
            var tcs = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Open("? " + question + "\n  (answer <text>)", t => Done(() => tcs.TrySetResult(t)));
            return tcs.Task;
        }

        /// <summary>
        /// The dialog is added from work posted to the main loop, so it appears only after that
        /// work runs; answer and back then act on the dialog added last.
        /// </summary>
        void Open(string text, Func<string, bool> answer) => MainLoop.Current.Post(() => _dialogs.Add(new Dialog { Text = text, Answer = answer }));

        /// <summary>Prints a line now (a notice such as "[open] uri"), from any thread.</summary>
        public void Print(string text)
        {
            lock (_outGate) { _transcript.AppendLine(text); Out?.WriteLine(text); Out?.Flush(); }
        }

        public void Show(Application app, global::Android.App.Activity activity = null)
        {
            _shownApp = app; _activity = activity;
            MainLoop.Current.Post(() => { });
        }

        /// <summary>Acts on one typed line (on the main loop).</summary>
        public void Execute(string line)
        {
            line = (line ?? "").Trim();
            if (line == "") return;
            Print("> " + line);
            var space = line.IndexOf(' ');
            var cmd = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (cmd)
            {
                case "tap":
                    var act = Find(rest);
                    if (act?.Tap != null) act.Tap(); else Print($"[tap] nothing to tap at '{rest}'");
                    break;
                case "type":
                    var sp = rest.IndexOf(' ');
                    var target = Find(sp < 0 ? rest : rest.Substring(0, sp));
                    if (target?.Type != null) target.Type(sp < 0 ? "" : rest.Substring(sp + 1)); else Print($"[type] no text field at '{rest}'");
                    break;
                case "back":
                    if (_activity != null) _activity.OnBackPressed(); else if (!GoBack()) Print("[back] nothing to go back to");
                    break;
                case "answer":
                    if (_dialogs.Count == 0) { Print("[answer] no open dialog"); break; }
                    var d = _dialogs[_dialogs.Count - 1];
                    if (d.Answer(rest)) _dialogs.Remove(d); else Print($"[answer] '{rest}' does not answer: {d.Text.Replace('\n', ' ')}");
                    break;
                case "show": Print(Render()); break;
                case "quit": QuitRequested = true; break;
                default: Print("[?] commands: tap <n|text>, type <n> <text>, back, answer <text>, show, quit"); break;
            }
        }

        Act Find(string key)
        {
            if (int.TryParse(key, out var n)) return n >= 1 && n <= _acts.Count ? _acts[n - 1] : null;
            if (key == "") return null;
            return _acts.FirstOrDefault(a => string.Equals(a.Label, key, StringComparison.OrdinalIgnoreCase))
                ?? _acts.FirstOrDefault(a => a.Label != null && a.Label.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>The hardware back button: closes a dialog, pops a modal page or the navigation stack.</summary>
        public bool GoBack()
        {
            if (_dialogs.Count > 0) { var d = _dialogs[_dialogs.Count - 1]; d.Answer(""); _dialogs.Remove(d); return true; }
            if (CurrentApp == null) return false;
            var modals = CurrentApp.NavigationProxy.ModalStack;
            if (modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed()) _ = CurrentApp.MainPage.Navigation.PopModalAsync();
                return true;
            }
            return CurrentApp.MainPage?.SendBackButtonPressed() == true;
        }

        // ---- painting ----

        void Repaint()
        {
            if (CurrentApp == null) return;
            var root = ShownRoot();
            var leaf = Leaf(root);
            if (root != _shownRoot) { _shownRoot?.SendDisappearing(); _shownRoot = root; _shownLeaf = leaf; root?.SendAppearing(); leaf?.SendAppearing(); }
            else if (leaf != _shownLeaf) { _shownLeaf?.SendDisappearing(); _shownLeaf = leaf; leaf?.SendAppearing(); }
            // A page runs its DisplayAlert/ActionSheet/Prompt only once a platform shows it.
            for (Element e = leaf; e is Page p; e = e.Parent) p.IsPlatformEnabled = true;
            var text = Render();
            if (text != Text) { Text = text; Print(text); }
        }

        Page ShownRoot()
        {
            var modals = CurrentApp.NavigationProxy.ModalStack;
            return modals.Count > 0 ? modals[modals.Count - 1] : CurrentApp.MainPage;
        }

        static Page Leaf(Page p)
        {
            while (true)
            {
                if (p is FlyoutPage f) p = f.IsPresented ? f.Flyout : f.Detail;
                else if (p is IPageContainer<Page> c && c.CurrentPage != null && c.CurrentPage != p) p = c.CurrentPage;
                else return p;
            }
        }

        string Render()
        {
            _acts = new List<Act>(); _sb = new StringBuilder(); _seen = new HashSet<Element>();
            var leaf = _shownLeaf ?? Leaf(CurrentApp?.MainPage);
            if (leaf == null) { Line(0, "=== (no page) ==="); }
            else
            {
                Line(0, $"=== {(string.IsNullOrEmpty(leaf.Title) ? leaf.GetType().Name : leaf.Title)}{(CurrentApp.NavigationProxy.ModalStack.Count > 0 ? " (modal)" : "")} ===");
                for (Element e = leaf; e != null; e = e.Parent)
                {
                    if (e is Page pg) foreach (var ti in pg.ToolbarItems) Line(0, $"[{Add(ti.Text, () => ((IMenuItemController)ti).Activate())}] (toolbar: {ti.Text})");
                    if (e is TabbedPage tp) foreach (var child in tp.Children) Line(0, $"[{Add(child.Title, () => tp.CurrentPage = child)}] (tab: {child.Title}{(child == tp.CurrentPage ? " *" : "")})");
                }
                Walk(leaf, 0);
            }
            foreach (var d in _dialogs) { Line(0, "--- dialog ---"); Line(0, d.Text); }
            return _sb.ToString().TrimEnd();
        }

        void Line(int depth, string text) => _sb.Append(' ', depth * 2).AppendLine(text.TrimEnd());

        // Prints an item line, then its view below it; a view that is one plain line joins the item line.
        void ItemLine(int depth, string head, Element view)
        {
            Line(depth, head);
            if (view == null) return;
            int start = _sb.Length, acts = _acts.Count;
            Walk(view, depth + 1);
            var body = _sb.ToString(start, _sb.Length - start).Trim();
            if (_acts.Count == acts && body.Length > 0 && body.IndexOf('\n') < 0)
            {
                _sb.Length = start;
                _sb.Length -= Environment.NewLine.Length;
                _sb.Append(' ').AppendLine(body);
            }
        }
        int Add(string label, Action tap, Action<string> type = null) { _acts.Add(new Act { Label = label, Tap = tap, Type = type }); return _acts.Count; }

        void Walk(Element e, int depth)
        {
            // A date picker hidden on the page still opens its date dialog when the code focuses it.
            if (e is DatePicker hidden) { hidden.FocusChangeRequested -= AskDate; hidden.FocusChangeRequested += AskDate; }
            if (e == null || !_seen.Add(e) || e is VisualElement ve && (!ve.IsVisible || OffScreen(ve))) return;
            var view = e as View;
            var taps = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            Action tapIt = () => taps.ForEach(t => t.SendTapped(view));
            string Mark(string label) => taps.Count > 0 ? $"[{Add(label, tapIt)}] " : "";
            switch (e)
            {
                case Label l:
                    var text = l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;
                    if (!string.IsNullOrEmpty(text) || taps.Count > 0) Line(depth, Mark(text) + text);
                    foreach (var span in l.FormattedText?.Spans ?? Enumerable.Empty<Span>())
                        foreach (var st in span.GestureRecognizers.OfType<TapGestureRecognizer>())
                            Line(depth + 1, $"[{Add(span.Text, () => st.SendTapped(l))}] ({span.Text})");
                    return;
                case Button b:
                    // A tap on a disabled button prints a notice, while Android silently ignores
                    // touches on a disabled view.
                    Line(depth, $"[{Add(b.Text, () => { if (b.IsEnabled) ((IButtonController)b).SendClicked(); else Print("[tap] the button is disabled"); })}] ({b.Text}){(b.IsEnabled ? "" : " (disabled)")}");
                    return;
                case ImageButton ib:
                    // Unlike the Button case above, this sends Clicked without checking IsEnabled,
                    // while Android ignores touches on a disabled view.
                    Line(depth, $"[{Add(Source(ib.Source), () => ((IButtonController)ib).SendClicked())}] (image button: {Source(ib.Source)})");
                    return;
                case Entry en:
                    // A password shows as four asterisks whatever its length, while Android masks
                    // each character.
                    Line(depth, $"[{Add(en.Placeholder, tapIt, t => Typed(en, () => en.Text = t, () => ((IEntryController)en).SendCompleted()))}] Entry \"{en.Placeholder}\": {(en.IsPassword && !string.IsNullOrEmpty(en.Text) ? "****" : en.Text)}");
                    return;
                case Editor ed:
                    Line(depth, $"[{Add(ed.Placeholder, tapIt, t => Typed(ed, () => ed.Text = t, ed.SendCompleted))}] Editor \"{ed.Placeholder}\": {ed.Text}");
                    return;
                case SearchBar sb:
                    Line(depth, $"[{Add(sb.Placeholder, tapIt, t => Typed(sb, () => sb.Text = t, ((ISearchBarController)sb).OnSearchButtonPressed))}] SearchBar \"{sb.Placeholder}\": {sb.Text}");
                    return;
                case Switch sw:
                    Line(depth, $"[{Add("switch", () => sw.IsToggled = !sw.IsToggled)}] [{(sw.IsToggled ? "x" : " ")}] switch");
                    return;
                case CheckBox cb:
                    Line(depth, $"[{Add("checkbox", () => cb.IsChecked = !cb.IsChecked)}] [{(cb.IsChecked ? "x" : " ")}] checkbox");
                    return;
                case RadioButton rb:
                    Line(depth, $"[{Add(rb.Content?.ToString(), () => rb.IsChecked = true)}] ({(rb.IsChecked ? "o" : " ")}) {rb.Content}");
                    return;
                case Picker p:
                    var names = p.Items.ToList();
                    Line(depth, $"[{Add(p.Title, () => Open($"? {p.Title}\n" + string.Join("\n", names.Select((o, i) => $"  {i + 1}. {o}")), t => Pick(p, names, t)), t => Pick(p, names, t))}] Picker \"{p.Title}\": {(p.SelectedIndex >= 0 && p.SelectedIndex < names.Count ? names[p.SelectedIndex] : "")}");
                    return;
                case DatePicker dp:
                    Line(depth, $"[{Add("date", () => dp.Focus(), t => { if (!SetDate(dp, t)) Print($"[type] '{t}' is not a date (yyyy-MM-dd)"); })}] Date: {dp.Date:yyyy-MM-dd}");
                    return;
                case TimePicker tp:
                    // The typed time is parsed with TimeSpan.Parse in the invariant culture;
                    // malformed text throws, and the main loop records it as a crash, unlike the
                    // date field, which prints a notice.
                    Line(depth, $"[{Add("time", null, t => tp.Time = TimeSpan.Parse(t, CultureInfo.InvariantCulture))}] Time: {tp.Time:hh\\:mm}");
                    return;
                case Stepper st:
                    // Any number typed is assigned, and Xamarin.Forms then clamps Value to the
                    // range between Minimum and Maximum; a malformed number throws like the time
                    // field.
                    Line(depth, $"[{Add("stepper", null, t => st.Value = double.Parse(t, CultureInfo.InvariantCulture))}] Stepper: {st.Value}");
                    return;
                case Slider sl:
                    Line(depth, $"[{Add("slider", null, t => sl.Value = double.Parse(t, CultureInfo.InvariantCulture))}] Slider: {sl.Value}");
                    return;
                case ActivityIndicator ai:
                    if (ai.IsRunning) Line(depth, "(busy)");
                    return;
                case ProgressBar pb:
                    Line(depth, $"(progress {pb.Progress * 100:0}%)");
                    return;
                case WebView wv:
                    Line(depth, "[web] " + (wv.Source is UrlWebViewSource u ? u.Url : wv.Source is HtmlWebViewSource h ? HtmlText(h.Html) : ""));
                    return;
                case BoxView _:
                case IndicatorView _:
                    return;
                case ListView lv:
                    WalkList(lv, depth);
                    return;
                case ItemsView iv:
                    WalkItems(iv, depth);
                    return;
                case SwipeView sv:
                    foreach (var items in new[] { sv.LeftItems, sv.RightItems, sv.TopItems, sv.BottomItems })
                        foreach (var it in items ?? Enumerable.Empty<ISwipeItem>())
                        {
                            var label = (it as MenuItem)?.Text ?? FirstText(it as Element);
                            Line(depth, $"[{Add(label, () => it.GetType().GetMethod("OnInvoked")?.Invoke(it, null))}] (swipe: {label})");
                        }
                    break;
            }
            if (Scanner(e, depth)) return;
            var image = e.GetType().GetProperty("Source")?.GetValue(e) as ImageSource;
            if (image != null) Line(depth, Mark(Source(image)) + $"[image: {Source(image)}]");
            else if (taps.Count > 0) Line(depth++, $"[{Add(FirstText(e), tapIt)}] >");
            foreach (var child in ((IElementController)e).LogicalChildren.ToList()) Walk(child, depth);
        }

        // The camera of a barcode scanner view (ZXing.Net.Mobile.Forms' stand-in): it sees the image file or the code typed.
        bool Scanner(Element e, int depth)
        {
            var feed = e.GetType().GetMethod("Feed", new[] { typeof(string) });
            if (feed == null) return false;
            Line(depth, $"[{Add("scanner", null, t => { if (!(bool)feed.Invoke(e, new object[] { t })) Print($"[scanner] no barcode read from '{t}'"); })}] (scanner: type an image path or a code)");
            return true;
        }

        // A view moved (TranslationX/Y) a whole screen away is out of sight.
        static bool OffScreen(VisualElement v)
        {
            var m = global::Android.App.Application.Context.Resources.DisplayMetrics;
            return Math.Abs(v.TranslationX) >= m.WidthPixels / (double)m.Density || Math.Abs(v.TranslationY) >= m.HeightPixels / (double)m.Density;
        }

        void AskDate(object sender, VisualElement.FocusRequestArgs a)
        {
            if (!a.Focus) return;
            a.Result = true;
            var dp = (DatePicker)sender;
            Open($"? date (yyyy-MM-dd), now {dp.Date:yyyy-MM-dd}\n  (answer <date>; an empty answer cancels)", t => t == "" || SetDate(dp, t));
        }

        static bool SetDate(DatePicker dp, string t)
        {
            if (!DateTime.TryParseExact(t.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)) return false;
            dp.Date = date;
            return true;
        }

        static string Source(ImageSource s) =>
            s is FileImageSource f ? f.File : s is UriImageSource u ? u.Uri?.ToString() : s is FontImageSource fi ? "glyph " + fi.Glyph : s is StreamImageSource ? "(stream)" : s?.ToString();

        static string FirstText(Element e)
        {
            if (e == null || e is VisualElement v && !v.IsVisible) return null;
            if (e is Label l) { var t = l.FormattedText != null ? l.FormattedText.ToString() : l.Text; if (!string.IsNullOrEmpty(t)) return t; }
            if (e is Button b && !string.IsNullOrEmpty(b.Text)) return b.Text;
            foreach (var c in ((IElementController)e).LogicalChildren) { var t = FirstText(c); if (t != null) return t; }
            return null;
        }

        void Typed(VisualElement v, Action set, Action complete)
        {
            if (IsFocusedKey != null) ((IElementController)v).SetValueFromRenderer(IsFocusedKey, true);
            set();
            complete();
            if (IsFocusedKey != null) ((IElementController)v).SetValueFromRenderer(IsFocusedKey, false);
        }

        static bool Pick(Picker p, List<string> names, string t)
        {
            var i = int.TryParse(t, out var n) ? n - 1 : names.FindIndex(o => Match(t, o));
            if (i < 0 || i >= names.Count) return false;
            p.SelectedIndex = i;
            return true;
        }

        // ---- lists ----

        // The view an item template gives for an item, made once and kept (so its bindings live).
        Element ItemView(Element owner, object item, DataTemplate template, Func<Element> fallback = null)
        {
            if (item == null) return null;
            var views = _itemViews.GetOrCreateValue(owner);
            if (views.TryGetValue(item, out var made)) return made;
            var tpl = template is DataTemplateSelector sel ? sel.SelectTemplate(item, owner) : template;
            var content = tpl?.CreateContent() as Element ?? fallback?.Invoke();
            if (content == null) return null;
            content.BindingContext = item;
            // Item views are created once per item and kept for as long as the owner is alive, so
            // their bindings keep working; the Android renderers instead create and recycle cells
            // as rows scroll into view.
            if (owner is ItemsView iv) iv.AddLogicalChild(content); else content.Parent = owner;
            return views[item] = content;
        }

        void WalkList(ListView lv, int depth)
        {
            Walk(lv.HeaderElement, depth);
            var source = lv.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            for (int g = 0; g < source.Count; g++)
            {
                if (!lv.IsGroupingEnabled) { ListItem(lv, source[g], depth, g, -1); continue; }
                var header = lv.GroupHeaderTemplate != null ? ItemView(lv, source[g], lv.GroupHeaderTemplate) as Cell : null;
                Line(depth, "# " + ((header as ViewCell) != null ? FirstText(((ViewCell)header).View) : (header as TextCell)?.Text ?? source[g]?.ToString()));
                var inGroup = (source[g] as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                for (int i = 0; i < inGroup.Count; i++) ListItem(lv, inGroup[i], depth, g, i);
            }
            if (lv.IsPullToRefreshEnabled) Line(depth, $"[{Add("refresh", lv.BeginRefresh)}] (pull to refresh){(lv.IsRefreshing ? " refreshing" : "")}");
            Walk(lv.FooterElement, depth);
        }

        void ListItem(ListView lv, object item, int depth, int a, int b)
        {
            var cell = ItemView(lv, item, lv.ItemTemplate, () => new TextCell { Text = item?.ToString() }) as Cell;
            var content = (cell as ViewCell)?.View;
            var label = content != null ? FirstText(content) : cell is TextCell tc ? tc.Text + (string.IsNullOrEmpty(tc.Detail) ? "" : " - " + tc.Detail) : item?.ToString();
            var mark = Equals(lv.SelectedItem, item) ? "*" : "-";
            ItemLine(depth, $"[{Add(label, () => { if (b < 0) lv.NotifyRowTapped(a, cell); else lv.NotifyRowTapped(a, b, cell); })}] {mark}{(content == null ? " " + label : "")}", content);
        }

        void WalkItems(ItemsView iv, int depth)
        {
            var structured = iv as StructuredItemsView;
            Decoration(iv, structured?.Header, structured?.HeaderTemplate, depth);
            var source = iv.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (source.Count == 0) Decoration(iv, iv.EmptyView, iv.EmptyViewTemplate, depth);
            // As the renderer's first layout and scrolling do: the carousel's current item follows its position.
            else if (iv is CarouselView cv && source[Math.Min(Math.Max(cv.Position, 0), source.Count - 1)] is var current && !Equals(cv.CurrentItem, current))
                cv.CurrentItem = current;
            foreach (var entry in source)
            {
                if (iv is GroupableItemsView gv && gv.IsGrouped)
                {
                    Decoration(iv, entry, gv.GroupHeaderTemplate, depth, "# ");
                    foreach (var item in (entry as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>()) Item(iv, item, depth);
                    if (gv.GroupFooterTemplate != null) Decoration(iv, entry, gv.GroupFooterTemplate, depth);
                }
                else Item(iv, entry, depth);
            }
            Decoration(iv, structured?.Footer, structured?.FooterTemplate, depth);
        }

        void Decoration(ItemsView iv, object content, DataTemplate template, int depth, string prefix = "")
        {
            if (content is View v) { if (v.Parent == null) iv.AddLogicalChild(v); Walk(v, depth); }
            else if (template != null && content != null) { var made = ItemView(iv, content, template); Walk((made as ViewCell)?.View ?? made, depth); }
            else if (content != null) Line(depth, prefix + content);
        }

        void Item(ItemsView iv, object item, int depth)
        {
            var made = ItemView(iv, item, iv.ItemTemplate);
            var view = (made as ViewCell)?.View ?? made;
            var label = view != null ? FirstText(view) : item?.ToString();
            var suffix = view == null ? " " + label : "";
            if (iv is SelectableItemsView sel && sel.SelectionMode != SelectionMode.None)
            {
                var selected = Equals(sel.SelectedItem, item) || sel.SelectedItems?.Contains(item) == true;
                ItemLine(depth, $"[{Add(label, () => Select(sel, item))}] {(selected ? "*" : "-")}{suffix}", view);
            }
            else if (iv is CarouselView cv)
                ItemLine(depth, $"[{Add(label, () => cv.Position = cv.ItemsSource.Cast<object>().ToList().IndexOf(item))}] {(Equals(cv.CurrentItem, item) ? ">" : "-")}{suffix}", view);
            else ItemLine(depth, "-" + suffix, view);
        }

        static void Select(SelectableItemsView sel, object item)
        {
            if (sel.SelectionMode == SelectionMode.Single) sel.SelectedItem = item;
            else if (sel.SelectedItems.Contains(item)) sel.SelectedItems.Remove(item);
            else sel.SelectedItems.Add(item);
        }
    }
}
