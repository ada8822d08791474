#!/usr/bin/perl
# ixleVan stand-in tool (vautil package): stands in for the appliance's del_scsi.pl, which takes a SCSI device
# (-b bus:channel:target:lun) out of the appliance's kernel once its disk is detached. The appliance stand-in
# (build/appliance.sh) has no such device: the tool answers as the real one does once the device is gone.
use strict;
my %args = @ARGV;
print "REMOVED : $args{'-b'}\n";
