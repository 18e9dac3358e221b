/*
 * Unpacks a zip package to disk and reports progress through CodeProgress. It first sums the
 * uncompressed entry sizes, then extracts entry by entry, reporting bytes done against that sum,
 * and ends with one call giving total against total. The open archive is kept in a static field so
 * that OnDestroy can dispose of it while an unpack is running.
 */
using System;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Reports unpacking progress as bytes done against the total.
/// </summary>
public class CodeProgress {
    public delegate void ProgressDelegate(long fileSize, long processSize);
    ProgressDelegate progress;

    public CodeProgress(ProgressDelegate progress) {
        this.progress = progress;
    }

    public void SetProgress(long fileSize, long processSize) {
        if (progress != null) progress(fileSize, processSize);
    }
}

/// <summary>
/// Unpacks a resource package (a zip archive) into a folder, keeping its folders.
/// </summary>
public class UPKExtra {
    static ZipArchive current;

    public static void ExtraUPK(string file, string outPath, CodeProgress progress) {
        using (ZipArchive zip = ZipFile.OpenRead(file)) {
            current = zip;
            long total = 0, done = 0;
            foreach (ZipArchiveEntry entry in zip.Entries) total += entry.Length;
            // An empty archive would sum to 0; the floor of 1 makes the final report 1 of 1.
            total = Math.Max(total, 1);
            foreach (ZipArchiveEntry entry in zip.Entries) {
                string target = Path.Combine(outPath, entry.FullName);
                // Names ending in "/" are folder entries; they are created and add nothing to
                // done.
                if (entry.FullName.EndsWith("/")) {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Passing true overwrites existing files.
                entry.ExtractToFile(target, true);
                done += entry.Length;
                // Skipping the report at done == total leaves the final call as the only one at
                // full size. Entries of 30 and 70 bytes report 30/100, skip at 100, then report
                // 100/100 once.
                if (progress != null && done < total) progress.SetProgress(total, done);
            }
            if (progress != null) progress.SetProgress(total, total);
            current = null;
        }
    }

    public static void OnDestroy() {
        if (current != null) current.Dispose();
        current = null;
    }
}
