#!/bin/bash
# Starts the FTP server the Quaberia.Internet.Ftp tests run against, on loopback only: vsftpd on
# 127.0.0.1:2121 (passive ports 40000-40100), user "ftpuser" with password "secret", locked into
# /tmp/quaberia-ftp/root. Needs root and: apt-get install -y vsftpd
set -e
dir=/tmp/quaberia-ftp

# A restart first stops the server an earlier start left, and waits until its port is free.
[ -f $dir/vsftpd.pid ] && kill "$(cat $dir/vsftpd.pid)" 2>/dev/null || true
for i in $(seq 1 50); do (exec 3<>/dev/tcp/127.0.0.1/2121) 2>/dev/null || break; sleep 0.2; done

id ftpuser >/dev/null 2>&1 || useradd -M -d $dir/root -s /bin/bash ftpuser
echo "ftpuser:secret" | chpasswd
rm -rf $dir
mkdir -p $dir/root /var/run/vsftpd/empty
chown ftpuser: $dir/root

cat > $dir/vsftpd.conf <<CONF
listen=YES
listen_address=127.0.0.1
listen_port=2121
background=NO
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
local_root=$dir/root
chroot_local_user=YES
allow_writeable_chroot=YES
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=40000
pasv_max_port=40100
pam_service_name=vsftpd
secure_chroot_dir=/var/run/vsftpd/empty
seccomp_sandbox=NO
xferlog_enable=YES
vsftpd_log_file=$dir/vsftpd.log
CONF

/usr/sbin/vsftpd $dir/vsftpd.conf > $dir/vsftpd.out 2>&1 &
echo $! > $dir/vsftpd.pid
for i in $(seq 1 50); do (exec 3<>/dev/tcp/127.0.0.1/2121) 2>/dev/null && exit 0; sleep 0.2; done
echo "The FTP server did not start" >&2; cat $dir/vsftpd.out >&2; exit 1
