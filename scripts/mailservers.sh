#!/bin/bash
# Starts (or stops) the local mail servers for runs and tests: dovecot (IMAP, 127.0.0.1:10143) serving the
# Maildir of account user/pass, and aiosmtpd (SMTP, 127.0.0.1:10025) delivering every mail into that Maildir.
# Usage: scripts/mailservers.sh start|stop   (folder: $L_NOTE_MAIL_DIR, default /tmp/l_note_mail)
set -e
export PATH="$PATH:/usr/sbin"
DIR=${L_NOTE_MAIL_DIR:-/tmp/l_note_mail}
if [ "$1" = stop ]; then
    [ -f "$DIR/run/master.pid" ] && kill "$(cat "$DIR/run/master.pid")" || true
    [ -f "$DIR/smtpd.pid" ] && kill "$(cat "$DIR/smtpd.pid")" || true
    exit 0
fi
up() { (exec 3<>/dev/tcp/127.0.0.1/10025) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/10143) 2>/dev/null; }
up && exit 0
mkdir -p "$DIR/run" "$DIR/state" "$DIR/mail/user/cur" "$DIR/mail/user/new" "$DIR/mail/user/tmp"
chmod -R 777 "$DIR/mail"
echo 'user:{PLAIN}pass' > "$DIR/passwd"
cat > "$DIR/dovecot.conf" <<CONF
base_dir = $DIR/run
state_dir = $DIR/state
log_path = $DIR/dovecot.log
protocols = imap
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
first_valid_uid = 0
mail_location = maildir:$DIR/mail/%u
passdb {
  driver = passwd-file
  args = scheme=PLAIN username_format=%u $DIR/passwd
}
userdb {
  driver = static
  args = uid=65534 gid=65534 home=$DIR/mail/%u
}
service imap-login {
  inet_listener imap {
    port = 10143
  }
}
CONF
dovecot -c "$DIR/dovecot.conf"
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:10025 -c aiosmtpd.handlers.Mailbox "$DIR/mail/user" > "$DIR/smtpd.log" 2>&1 &
echo $! > "$DIR/smtpd.pid"
for i in $(seq 50); do
    up && exit 0
    sleep 0.2
done
echo "mail servers did not start" >&2
exit 1
