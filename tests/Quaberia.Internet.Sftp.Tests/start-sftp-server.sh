#!/bin/bash
# Starts the SFTP server the Quaberia.Internet.Sftp tests run against, on loopback only: a second
# OpenSSH sshd on 127.0.0.1:2222 with its own config and host key, serving SFTP only to the user
# "sftpuser" (password "secret", or the key /tmp/quaberia-sftp/client_key with passphrase
# "keypass"), whose home is /tmp/quaberia-sftp/home. Needs root and: apt-get install -y openssh-server
set -e
dir=/tmp/quaberia-sftp

# A restart first stops the server an earlier start left, and waits until its port is free.
[ -f $dir/sshd.pid ] && kill "$(cat $dir/sshd.pid)" 2>/dev/null || true
for i in $(seq 1 50); do (exec 3<>/dev/tcp/127.0.0.1/2222) 2>/dev/null || break; sleep 0.2; done

id sftpuser >/dev/null 2>&1 || useradd -M -d $dir/home -s /bin/sh sftpuser
echo "sftpuser:secret" | chpasswd
rm -rf $dir
mkdir -p $dir/home /run/sshd
chown sftpuser: $dir/home
ssh-keygen -q -t ed25519 -N "" -f $dir/ssh_host_ed25519_key
ssh-keygen -q -t ed25519 -N keypass -Z aes256-cbc -f $dir/client_key
cp $dir/client_key.pub $dir/authorized_keys

cat > $dir/sshd_config <<CONF
ListenAddress 127.0.0.1
Port 2222
HostKey $dir/ssh_host_ed25519_key
PidFile $dir/sshd.pid
AuthorizedKeysFile $dir/authorized_keys
StrictModes no
UsePAM no
PasswordAuthentication yes
KbdInteractiveAuthentication no
PubkeyAuthentication yes
PermitRootLogin no
AllowUsers sftpuser
Subsystem sftp internal-sftp
ForceCommand internal-sftp
CONF

/usr/sbin/sshd -f $dir/sshd_config -E $dir/sshd.log
for i in $(seq 1 50); do (exec 3<>/dev/tcp/127.0.0.1/2222) 2>/dev/null && exit 0; sleep 0.2; done
echo "The SFTP server did not start" >&2; cat $dir/sshd.log >&2; exit 1
