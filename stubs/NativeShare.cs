// Stand-in for the NativeShare plug-in: there is no phone share sheet here, so Share prints what it
// would share.
using System;

public class NativeShare
{
    string text, subject, title;

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject;
        return this;
    }

    public NativeShare SetTitle(string title)
    {
        this.title = title;
        return this;
    }

    public void Share()
    {
        Console.WriteLine("Share sheet: title \"" + title + "\", subject \"" + subject + "\", text \"" + text + "\"");
    }
}
