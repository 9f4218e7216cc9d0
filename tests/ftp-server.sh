#!/bin/bash
# Installs what the tests need (Mono, libgdiplus, vsftpd) and starts the test FTP server:
# vsftpd on 127.0.0.1:21 only, passive and active mode, writable, local umask 022, with the
# local user ftpuser whose password is the one written in FTPClient.checkConnected.
set -e
SUDO=; [ "$(id -u)" = 0 ] || SUDO=sudo
if ! command -v mono >/dev/null || [ ! -x /usr/sbin/vsftpd ]; then
    $SUDO apt-get update
    $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel libgdiplus vsftpd
fi
id ftpuser >/dev/null 2>&1 || $SUDO useradd -m -s /bin/bash ftpuser
echo 'ftpuser:FTP_PASSWORD_PLACEHOLDER' | $SUDO chpasswd
$SUDO mkdir -p /var/run/vsftpd/empty
$SUDO tee /etc/vsftpd-pelrorio.conf >/dev/null <<'CONF'
listen=YES
listen_address=127.0.0.1
listen_port=21
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
chmod_enable=YES
text_userdb_names=YES
pasv_enable=YES
port_enable=YES
connect_from_port_20=NO
seccomp_sandbox=NO
pam_service_name=vsftpd
secure_chroot_dir=/var/run/vsftpd/empty
CONF
# Any vsftpd already running (such as one the package started) gives way to this one.
$SUDO pkill -x vsftpd && sleep 1 || true
$SUDO /usr/sbin/vsftpd /etc/vsftpd-pelrorio.conf
