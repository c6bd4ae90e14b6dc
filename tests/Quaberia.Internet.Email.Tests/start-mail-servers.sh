#!/bin/bash
# Starts the mail servers the Quaberia.Internet.Email tests run against, on loopback only:
# OpenSMTPD takes SMTP on 127.0.0.1:2525 for the domain quaberia.test and delivers to the Maildirs
# /tmp/quaberia-mail/<user>/Maildir; Dovecot serves those Maildirs over POP3 on 127.0.0.1:1110
# (user <name>@quaberia.test, password "secret"). Needs root and: apt-get install -y opensmtpd dovecot-pop3d
set -e
dir=/tmp/quaberia-mail
users="alice bob carol inbox"

# A restart first stops the servers an earlier start left, and waits until their ports are free.
for pid in $dir/smtpd.pid $dir/run/master.pid; do [ -f $pid ] && kill "$(cat $pid)" 2>/dev/null || true; done
for i in $(seq 1 50); do
  (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null || (exec 3<>/dev/tcp/127.0.0.1/1110) 2>/dev/null || break
  sleep 0.2
done
rm -rf $dir
mkdir -p $dir/etc $dir/run
: > $dir/etc/vusers
: > $dir/etc/passwd
for u in $users; do
  mkdir -p $dir/$u/Maildir/new $dir/$u/Maildir/cur $dir/$u/Maildir/tmp
  echo "$u@quaberia.test nobody" >> $dir/etc/vusers
  echo "$u:{PLAIN}secret::::::" >> $dir/etc/passwd
done
chown -R nobody:nogroup $dir/alice $dir/bob $dir/carol $dir/inbox
chmod 640 $dir/etc/passwd; chgrp dovecot $dir/etc/passwd

cat > $dir/etc/smtpd.conf <<CONF
table vusers file:$dir/etc/vusers
listen on 127.0.0.1 port 2525
action "deliver" maildir "$dir/%{dest.user:lowercase}/Maildir" virtual <vusers>
match from any for domain "quaberia.test" action "deliver"
CONF

cat > $dir/etc/dovecot.conf <<CONF
base_dir = $dir/run
state_dir = $dir/run/state
instance_name = quaberia-test
protocols = pop3
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
auth_failure_delay = 0
log_path = $dir/dovecot.log
mail_location = maildir:$dir/%n/Maildir
mail_uid = nobody
mail_gid = nogroup
first_valid_uid = 1
pop3_uidl_format = %08Xu%08Xv
passdb {
  driver = passwd-file
  args = scheme=PLAIN username_format=%n $dir/etc/passwd
}
userdb {
  driver = static
  args = uid=nobody gid=nogroup home=$dir/%n
}
service pop3-login {
  inet_listener pop3 {
    address = 127.0.0.1
    port = 1110
  }
  inet_listener pop3s {
    port = 0
  }
}
service anvil {
  chroot =
}
CONF

/usr/sbin/smtpd -f $dir/etc/smtpd.conf -d > $dir/smtpd.log 2>&1 &
echo $! > $dir/smtpd.pid
/usr/sbin/dovecot -c $dir/etc/dovecot.conf
for i in $(seq 1 50); do
  (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/1110) 2>/dev/null && exit 0
  sleep 0.2
done
echo "The mail servers did not start" >&2; cat $dir/smtpd.log $dir/dovecot.log >&2; exit 1
