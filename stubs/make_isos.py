#!/usr/bin/env python3
"""ISOS stand-in: writes the sunshine files that the station's ISOS software would write.

This is not ISOS. It only writes, for a station and a span of days, the two kinds of files that
日照平行观测软件 reads under the ISOS folder set in 台站参数:

  {root}/dataset/{region}/{station}/AWS/sunlight/订正/Minute/{station}_sunlight_value_{yyyyMMdd}.txt
      automatic minute file: a header line (date at columns 6-13, station height at 29-33), then
      one line a minute from 0001 to 0000 (HHmm at 4-7, sunshine flag at 8, minutes of sunshine
      in the hour so far at 9-10, the day's total so far in tenths of an hour at 11-13);
  {root}/bin/Awsnet/{yyyyMM}/Z_SURF_I_{station}_{yyyyMMdd000000}_O_AWS-SS_DAY.txt
      manual day file, space-separated: item 4 the date and time, items 5-28 the 24 hour values
      in tenths of an hour, item 29 the day total ending in '='.

Sunshine falls only between 06 and 18 o'clock and varies from day to day (the same for the same
date every run); the manual hours differ a little from the automatic ones.

Usage: make_isos.py ROOT STATION FROM [TO] [--skip yyyy-mm-dd ...] [--height 31.3] [--region BJ]
  FROM and TO are yyyy-mm-dd; FROM alone as yyyy-mm writes that whole month.
  --skip leaves both files of that day out, so that the program's missing-file paths can be seen.
"""
import argparse
import calendar
import datetime
import os
import random


def day_hours(day):
    """Minutes of sunshine in each of the 24 hours (a multiple of 6, so tenths are exact)."""
    rnd = random.Random(day.toordinal())
    return [6 * rnd.randint(0, 10) if 6 <= h < 18 else 0 for h in range(24)]


def write_auto(folder, station, day, height, minutes):
    lines = ["%s %s 395700 116280 %05.1f" % (station, day.strftime("%Y%m%d"), height)]
    total = 0
    for m in range(1, 1441):
        hour, minute = (m - 1) // 60, (m - 1) % 60
        sunny = minute < minutes[hour]
        total += sunny
        in_hour = min(minute + 1, minutes[hour])
        hhmm = "%02d%02d" % (m // 60 % 24, m % 60)
        lines.append("%04d%s%d%02d%03d" % (m, hhmm, sunny, in_hour, total // 6))
    path = os.path.join(folder, "%s_sunlight_value_%s.txt" % (station, day.strftime("%Y%m%d")))
    with open(path, "w", newline="\r\n") as f:
        f.write("\n".join(lines) + "\n")


def write_manual(root, station, day, minutes):
    rnd = random.Random(-day.toordinal())
    hours = [max(0, min(10, m // 6 + rnd.choice((-1, 0, 0, 1)))) if m else 0 for m in minutes]
    folder = os.path.join(root, "bin", "Awsnet", day.strftime("%Y%m"))
    os.makedirs(folder, exist_ok=True)
    stamp = day.strftime("%Y%m%d") + "000000"
    text = "%s 395700 1162800 SS %s %s %03d=\r\n" % (
        station, stamp, " ".join("%02d" % h for h in hours), sum(hours))
    path = os.path.join(folder, "Z_SURF_I_%s_%s_O_AWS-SS_DAY.txt" % (station, stamp))
    with open(path, "w", newline="") as f:
        f.write(text)


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("root")
    ap.add_argument("station")
    ap.add_argument("first")
    ap.add_argument("last", nargs="?")
    ap.add_argument("--skip", action="append", default=[])
    ap.add_argument("--height", type=float, default=31.3)
    ap.add_argument("--region", default="BJ")
    a = ap.parse_args()
    if len(a.first) == 7:
        year, month = map(int, a.first.split("-"))
        first = datetime.date(year, month, 1)
        last = datetime.date(year, month, calendar.monthrange(year, month)[1])
    else:
        first = datetime.date.fromisoformat(a.first)
        last = datetime.date.fromisoformat(a.last) if a.last else first
    folder = os.path.join(a.root, "dataset", a.region, a.station, "AWS", "sunlight", "订正", "Minute")
    os.makedirs(folder, exist_ok=True)
    day = first
    while day <= last:
        if day.isoformat() not in a.skip:
            minutes = day_hours(day)
            write_auto(folder, a.station, day, a.height, minutes)
            write_manual(a.root, a.station, day, minutes)
        day += datetime.timedelta(days=1)


if __name__ == "__main__":
    main()
